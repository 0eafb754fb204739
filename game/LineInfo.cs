/// <summary>
/// Holds one line's Inspector layout (the row each reel uses, box position, parent object, colour)
/// plus Inspector-hidden winner, value, number and icon ID fields.
/// </summary>
[System.Serializable]
public class LineInfo {
	public LineNumbersInfo LineNumbers;

	public UnityEngine.Vector3 lineBoxPosition;
	public UnityEngine.GameObject lineParent;
	public UnityEngine.Color thisColor;
	[UnityEngine.HideInInspector]
	public float winningValue;
	[UnityEngine.HideInInspector]
	public bool winner;
	[UnityEngine.HideInInspector]
	public int[] lineNumbers;
	[UnityEngine.HideInInspector]
	public int winningIconID;
	[UnityEngine.HideInInspector]
	public int[] winningIconIDs;
}
