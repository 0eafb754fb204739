/// <summary>
/// Chooses a row, Top, Middle or Bottom, for each of five reels.
/// </summary>
[System.Serializable]
public class LineNumbersInfo {
	public enum slot {
		Top, Middle, Bottom
	}
	public slot firstReel;
	public slot secondReel;
	public slot thirdReel;
	public slot forthReel;
	public slot fifthReel;
}
