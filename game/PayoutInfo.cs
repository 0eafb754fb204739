/// <summary>
/// Pairs an integer amount with an integer ID.
/// </summary>
[System.Serializable]
public class PayoutInfo {
	public int amount;
	public int ID;
}
