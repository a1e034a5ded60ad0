/*
 * Trigger volumes tagged dimLight or brightenLight change the scene's lighting when the object
 * tagged MainCamera enters them. Dimming fades the sunlight and caustics light to zero over about
 * 1.4 seconds, shifts ambient light and fog toward fixed dark colours, and makes the flashlight
 * available. Brightening does the reverse and switches the flashlight off first. Key 2 toggles the
 * flashlight while it is available.
 */
using UnityEngine;
using System.Collections;

public class DimCaustics : MonoBehaviour {
	public Light causticsLight;
	public Light sunlight;
	public Light flashlight;
	public Color defAmbientLight;
	public Color newAmbientLight;
	public Color defFogColor;
	public Color newFogColor;
	[System.NonSerialized]
	public static bool flashlightAvailable;
	public bool flashlightOn;

	public virtual void Start() {
		// The scene values captured here are what the Brighten coroutines restore.
		defAmbientLight = RenderSettings.ambientLight;
		newAmbientLight = new Color(0.02f, 0.03f, 0.04f, 1f);
		defFogColor = RenderSettings.fogColor;
		newFogColor = new Color(0.02f, 0.03f, 0.03f, 1f);
	}

	public virtual void Update() {
		if (flashlightAvailable){
			if(Input.GetKeyDown("2")){
				if(!flashlightOn){
					TurnOnFlashlight();
				} else {
					TurnOffFlashlight();
				}
			}
		}
	}

	public virtual void TurnOnFlashlight() {
		flashlightOn = true;
		flashlight.light.enabled = true;
	}

	public virtual void TurnOffFlashlight() {
		flashlightOn = false;
		flashlight.light.enabled = false;
	}

	public virtual void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "MainCamera"){
			if(transform.gameObject.tag == "dimLight"){
				// Runs only when the caustics light is at 1.5, the value BrightenCausticsLight
				// ends on, so entering while the scene is dim or mid-fade does nothing.
				if(causticsLight.intensity == 1.5f){
					flashlightAvailable = true;
					StartCoroutine(DimSunlight());
					StartCoroutine(DimCausticsLight());
					StartCoroutine(DimAmbientLight());
					StartCoroutine(DimFogColor());
				}
			}
			if(transform.gameObject.tag == "brightenLight"){
				// Runs only after DimCausticsLight has set the intensity to exactly 0.
				if(causticsLight.intensity == 0){
					if(flashlightOn){
						TurnOffFlashlight();
					}
					flashlightAvailable = false;
					StartCoroutine(BrightenSunlight());
					StartCoroutine(BrightenCausticsLight());
					StartCoroutine(BrightenAmbientLight());
					StartCoroutine(BrightenFogColor());
				}
			}
		}
	}

	public virtual IEnumerator DimSunlight(){
		var i = 14;
		while(i>0){
			// Steps 14 down to 1 give 0.196 down to 0.014, one step every 0.1 s, before the final
			// 0.
			sunlight.intensity = i * .014f;
			yield return new WaitForSeconds(.1f);
			i--;
		}
		sunlight.intensity = 0;
	}

	public virtual IEnumerator DimCausticsLight(){
		var i = 14;
		while(i>0){
			causticsLight.intensity = i * .1f;
			yield return new WaitForSeconds(.1f);
			i--;
		}
		causticsLight.intensity = 0;
	}

	public virtual IEnumerator DimAmbientLight(){
		var i = 14;
		while(i>0){
			// Each step covers only a fraction of 5 * deltaTime of the remaining gap, so the
			// assignment after the loop closes whatever gap is left.
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, newAmbientLight, 5*Time.deltaTime);
			yield return new WaitForSeconds(.1f);
			i--;
		}
		RenderSettings.ambientLight = newAmbientLight;
	}

	public virtual IEnumerator DimFogColor(){
		var i = 14;
		while(i>0){
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, newFogColor, 5*Time.deltaTime);
			yield return new WaitForSeconds(.1f);
			i--;
		}
		RenderSettings.fogColor = newFogColor;
	}

	public virtual IEnumerator BrightenSunlight(){
		var i = 0;
		while(i<14){
			sunlight.intensity = i * .014f;
			yield return new WaitForSeconds(.1f);
			i++;
		}
		sunlight.intensity = 0.2f;
	}

	public virtual IEnumerator BrightenCausticsLight(){
		var i = 0;
		while(i<14){
			causticsLight.intensity = i * .1f;
			yield return new WaitForSeconds(.1f);
			i++;
		}
		causticsLight.intensity = 1.5f;
	}

	public virtual IEnumerator BrightenAmbientLight(){
		var i = 0;
		while(i<14){
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, defAmbientLight, 5*Time.deltaTime);
			yield return new WaitForSeconds(.1f);
			i++;
		}
		RenderSettings.ambientLight = defAmbientLight;
	}

	public virtual IEnumerator BrightenFogColor(){
		var i = 0;
		while(i<14){
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, defFogColor, 5*Time.deltaTime);
			yield return new WaitForSeconds(.1f);
			i++;
		}
		RenderSettings.fogColor = defFogColor;
	}
	
	public void Main () {}
}
