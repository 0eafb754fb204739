/// <summary>
/// Pairs a scene object with an opacity value hidden from the Inspector.
/// </summary>
[System.Serializable]
public class BonusItemInfo {
	public UnityEngine.GameObject @object;
	[UnityEngine.HideInInspector]
	public float valueOpacity;
}
