/// <summary>
/// Inspector data for one reel symbol: its sprite, animation frames and rate, type, frequency class
/// and four Range-limited float values.
/// </summary>
[System.Serializable]
public class IconInfo {
	public string Name;
	public UnityEngine.Sprite sprite;
	public UnityEngine.Sprite[] spriteAnimation;
	public float animatedFramesPerSecond;

	public IconType iconType;
	public enum IconType {
		NORMAL, BONUS, SCATTER, WILD
	}

	public Frequency frequency;
	public enum Frequency {
		MostCommon, Common, LessCommon, Rare
	}
	
	/// <summary>
	/// Range only bounds the Inspector sliders, not values set from code.
	/// </summary>
	[UnityEngine.Range(0, 5)]	public float xTwo;
	[UnityEngine.Range(0, 50)]	public float xThree;
	[UnityEngine.Range(0, 250)]	public float xFour;
	[UnityEngine.Range(0, 1000)]	public float xFive;
}
