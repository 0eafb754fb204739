/// <summary>
/// Which end of the reels a winning run on a line counts from.
/// </summary>
public enum PayoutOrder {
	fromLeft, fromRight
}
