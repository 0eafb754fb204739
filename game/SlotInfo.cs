/// <summary>
/// Per-slot data: an ID, its sprite object, a 2D size and two animation flags.
/// </summary>
[System.Serializable]
public class SlotInfo {
	public int ID;
	public UnityEngine.GameObject sprite;
	public UnityEngine.Vector2 size;
	public bool canAnimate;
	public bool animating;
}
