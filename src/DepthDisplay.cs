/*
 * Shows a depth in metres worked out from the object's height, and key 1 switches a camera overlay
 * on and off. The static cameraEquipped flag records whether the overlay is shown.
 * DisplayDynamicText, when run as a coroutine, shows a message for five seconds and then blanks
 * it.
 */
using UnityEngine;
using System.Collections;

public class DepthDisplay : MonoBehaviour {
	public float camDepth;
	public float multiplier = 0.5F;
	public GUIText depthGui;
	[System.NonSerialized]
	public static bool cameraEquipped;
	public GUITexture cameraOverlay;
	public GUIText dynamicText;
	public bool dynamicTextDisplayed;

	public virtual void Start() {
		cameraEquipped = false;
		cameraOverlay.guiTexture.enabled = false;
		dynamicText.text = " ";
		dynamicTextDisplayed = false;
	}

	public virtual void Update() {
		
		if(transform.position.y > 0) {
			camDepth = Mathf.Abs(transform.position.y) - 31;
		} else if (transform.position.y < 0){
			camDepth = Mathf.Abs(transform.position.y) + 31;
		}
		
		// Example: at y = -9 the depth is 9 + 31 = 40, which shows as "20.00 m" with multiplier
		// 0.5. At y = 0 the previous camDepth is kept.
		float output = Mathf.Abs(camDepth * multiplier);

		depthGui.text = output.ToString("F2") + " m";

		if(Input.GetKeyDown("1")){
			if(!cameraEquipped){
				EquipCamera();
			} else {
				UnequipCamera();
			}
		}
	}

	public virtual void EquipCamera() {
		cameraEquipped = true;
		cameraOverlay.guiTexture.enabled = true;
	}

	public virtual void UnequipCamera() {
		cameraEquipped = false;
		cameraOverlay.guiTexture.enabled = false;
	} 

	public virtual IEnumerator DisplayDynamicText(string text) { 
		dynamicTextDisplayed = true;
		dynamicText.text = text;
		yield return new WaitForSeconds(5);
		dynamicText.text = " ";
		dynamicTextDisplayed = false;
	}	
	
	public void Main () {}
}
