using UnityEngine;

public class AnimateUVs : MonoBehaviour
{
	public int uvAnimationTileX = 24;
	public int uvAnimationTileY = 1;
	public float framesPerSecond = 10.0f;
	// Update is called once per frame
	public virtual void Update()
	{
		// At 10 fps on a 24x1 sheet, time 3.5s gives frame 35, which wraps to cell 11.
		int index = (int)(Time.time * framesPerSecond);
		// repeat when exhausting all cells
		index %= uvAnimationTileX * uvAnimationTileY;
		
		// Size of every cell
		Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		
		// split into horizontal and vertical index
		int uIndex = index % uvAnimationTileX;
		// With a single row vIndex is always 0, so the offset y is 1 - 1 = 0.
		int vIndex = index / uvAnimationTileX;
		
		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
		
		// Using renderer.material gives this renderer its own material instance, so other objects
		// that share the material are not animated.
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
	}
	
	public void Main () {}
}
