/// <summary>
/// Shared line texture, shader and width, plus the array of per-line settings.
/// </summary>
[System.Serializable]
public class LinesInfo {
	public UnityEngine.Texture lineBlock;
	public UnityEngine.Shader lineShader;
	public float lineWidth;
	public LineInfo[] lineInfo;
}
