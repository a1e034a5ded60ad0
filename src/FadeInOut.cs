/*
 * Each frame moves the GUITexture's alpha at fadeSpeed per second, toward 0 after fadeIn or toward
 * 1 after fadeOut. Start makes it opaque and then fades in.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour {
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.3f;
	private float alpha = 1.0f;
	private int fadeDir = -1;
	
	public virtual void Update () {
		alpha += fadeDir * fadeSpeed * Time.deltaTime;	
		alpha = Mathf.Clamp01(alpha);	

		var guiColor = guiTexture.color;
		guiColor.a = alpha;
		guiTexture.color = guiColor;
	}

	public virtual void fadeIn () {
    	fadeDir = -1;
	}
	
	public virtual void fadeOut () {
    	fadeDir = +1;	
	}

	public virtual void Start () {
		alpha = 1; fadeIn();
	}
	
	public void Main () {}
}
