/// <summary>
/// Serializable bundle of the bonus text, background, parent object, amount text, camera, item
/// entries, amount table and fading sprites, set up in the Inspector.
/// </summary>
[System.Serializable]
public class BonusInfo {
	public UnityEngine.GameObject bonusText;
	public UnityEngine.GameObject bonusBackground;
	public UnityEngine.GameObject bonusInfoParent;
	public UnityEngine.TextMesh bonusAmountText;
	public UnityEngine.Camera bonusCamera;
	public BonusItemInfo[] bonusItemInfo;
	public float[] winningAmounts;
	public UnityEngine.SpriteRenderer[] fadeObjects;
}
