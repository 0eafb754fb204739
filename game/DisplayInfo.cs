/// <summary>
/// Binds a text mesh to a FunctionType value choosing which figure it displays.
/// </summary>
[System.Serializable]
public class DisplayInfo {
	public UnityEngine.TextMesh textObject;

	public FunctionType functionType;
	public enum FunctionType {
		LineCount, BetAmount, TotalBet, TotalWin
	}
}
