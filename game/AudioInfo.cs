/// <summary>
/// Inspector-editable pairing of a named sound clip with its volume setting.
/// </summary>
[System.Serializable]
public class AudioInfo {
	public string clipName;
	[UnityEngine.Range(0f, 100f)]	public float audioVolume;
	public UnityEngine.AudioClip audioClip;
}
