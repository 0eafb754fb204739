/// <summary>
/// Links a button sprite to one FunctionType value that selects which action the button stands for.
/// </summary>
[System.Serializable]
public class ButtonInfo {
	public UnityEngine.GameObject sprite;

	public FunctionType functionType;
	public enum FunctionType {
		Spin,
		DecreaseLines, IncreaseLines,
		DecreaseBet, IncreaseBet,
		PayTable, MaxBet, Settings, Lobby,
		AutoSpin,
		BuyCoins, AutoSpin20 , AutoSpin50, AutoSpin100,
		Rateapp, Moreapp, Leader
	}
}
