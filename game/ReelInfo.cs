/// <summary>
/// Couples a reel object with its slot order, spinning flag and hidden target position.
/// </summary>
[System.Serializable]
public class ReelInfo {
	public UnityEngine.GameObject reel;
	public SlotInfo[] slotOrder;
	public bool spinning;
	[UnityEngine.HideInInspector]
	public float targetPosition;
}
