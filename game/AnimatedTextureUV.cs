using UnityEngine;

// Steps through the frames of its renderer's texture sheet by moving the material's UV offset, while showAnimate is on.
[System.Serializable]
public class AnimatedTextureUV : MonoBehaviour
{
	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 1;
	public float framesPerSecond = 8f;
	public bool showAnimate;

	public virtual void  Update (){
		// The renderer is hidden whenever the animation is off.
		renderer.enabled = showAnimate;
		if (!showAnimate)
			return;
		
		// Example: 4×1 tiles at 8 fps and Time.time 1.3 give index 10 % 4 = 2 and offset (0.5, 0).
		// Rows count from the top.
		int index = (int)(Time.time * framesPerSecond) % (uvAnimationTileX * uvAnimationTileY);
		Vector2 size = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
		renderer.material.mainTextureScale = size;
		renderer.material.mainTextureOffset = new Vector2((index % uvAnimationTileX) * size.x, 1f - size.y - (index / uvAnimationTileX) * size.y);
	}
}
