/// <summary>
/// Pairs a level icon with a scene name and an Inspector-hidden locked flag.
/// </summary>
[System.Serializable]
public class LevelInfo {
	public UnityEngine.Texture Icon;
	public string sceneName;
	[UnityEngine.HideInInspector]
	public bool Locked;
}
