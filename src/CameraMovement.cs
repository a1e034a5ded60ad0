using UnityEngine;
using System.Collections;

public class CameraMovement : MonoBehaviour {
	private Vector3 moveDirection;
	public float speed = 5;
	public float normalSpeed = 5;
	public float dashSpeed = 10;
	public float dashForSeconds = 2.5f;
	public float dashRebuildTime = 4;
	[System.NonSerialized]
	public static bool showingCursor;
	public float dashAmount = 1;	
	public Texture2D boostMeter;
	public float meterAmount;
	public float bubbleRebuildAmount = 0.05f;
	private MouseLook mouseLookScript;
	private ReturnToMenu returnToMenuScript;
	private GameObject blackScreen;
	private GameObject centerDot;
	public GUIText pausedText;
	private bool isPausing;
	private bool isUnpausing;

	public virtual void Start () {
		Screen.showCursor = false;
		Screen.lockCursor = true;
		mouseLookScript = GameObject.Find("Main Camera").GetComponent(typeof(MouseLook)) as MouseLook;
		returnToMenuScript = GameObject.Find("ReturnToMenu").GetComponent(typeof(ReturnToMenu)) as ReturnToMenu;
		blackScreen = GameObject.Find("BlackScreen");
		centerDot = GameObject.Find("CenterDot_New");
		StartCoroutine(AudioFadeIn());
		// Dash and BoostMeter loop forever as per-frame coroutines, so the meter stays in step
		// with input without any work in Update.
		StartCoroutine(Dash());
		StartCoroutine(BoostMeter());
	}

	public virtual void Update() {
		if(Input.GetKeyDown("escape")){
			// Escape is ignored while a fade is running, so a pause and an unpause can never
			// overlap.
			if(showingCursor == true && !isUnpausing && !isPausing){
					StartCoroutine(UnpauseGame());
			}
			else if(!showingCursor && !isPausing && !isUnpausing){
					StartCoroutine(PauseGame());
			}
		}
	}

	//Initiates a sprint when LeftShift is pressed
	public virtual IEnumerator Dash() {
		while (true) {
			//Resets player's speed back to normal 
			speed = normalSpeed;
			
			if (Input.GetKey(KeyCode.LeftShift)) {
				speed = dashSpeed;
				
				//Deducts from meter while left shift is held unless player is holding still
				if(moveDirection.magnitude > 0){
					// At dashForSeconds 2.5 a full meter lasts 2.5 seconds of moving sprint, and
					// at dashRebuildTime 4 it refills in 4 seconds.
					dashAmount -= Time.deltaTime / dashForSeconds;
					
					//Resets player's speed back to normal once the meter is empty
					if(dashAmount<=0){
						// Only this frame drops back to normal speed. On the next frame speed is
						// set to dashSpeed again while Shift is held.
						speed = normalSpeed;
					}
				} else {
					dashAmount += Time.deltaTime / dashRebuildTime;
				}
			} else {
				dashAmount += Time.deltaTime / dashRebuildTime;
			}
			dashAmount = Mathf.Clamp01(dashAmount);
			yield return null;
		}
	}

	//Changes the size of the filled portion of the boost meter
	public virtual IEnumerator BoostMeter(){
		while (true) {
			// Converts the 0–1 meter into a pixel width that OnGUI uses to clip the group.
			meterAmount = dashAmount * boostMeter.width;
			yield return null;	
		}
	}

	public virtual void RebuildBoostMeter(){
		// This value is not clamped here. Dash clamps it on its next frame.
		dashAmount += bubbleRebuildAmount;
	}

	//Freezes game and brings in the pause menu
	public virtual IEnumerator PauseGame(){
		isPausing = true;
		(GameObject.Find("BlackScreen").GetComponent(typeof(FadeInOut)) as FadeInOut).fadeOut();
		StartCoroutine(AudioFadeOut());
		// Waits for the screen fade before freezing time, because WaitForSeconds would never
		// finish once timeScale is 0.
		yield return new WaitForSeconds(1.5f);
		Time.timeScale = 0;
		Screen.showCursor = true;
		showingCursor = true;
		Screen.lockCursor = false;
		centerDot.guiTexture.enabled = false;
		(Camera.main.GetComponent(typeof(DepthDisplay)) as DepthDisplay).UnequipCamera();
		pausedText.guiText.enabled = true;
		mouseLookScript.enabled = false;
		returnToMenuScript.enabled = true;
		isPausing = false;
		yield return null;
	}

	//Unfreezes game and returns to regular game play
	public virtual IEnumerator UnpauseGame(){
		isUnpausing = true;
		// Time must run again before the 1.5-second wait below, or the coroutine would stall for
		// good.
		Time.timeScale = 1;
		returnToMenuScript.enabled = false;
		pausedText.guiText.enabled = false;
		Screen.showCursor = false;
		showingCursor = false;
		Screen.lockCursor = true;
		(GameObject.Find("BlackScreen").GetComponent(typeof(FadeInOut)) as FadeInOut).fadeIn();
		StartCoroutine(AudioFadeIn());
		yield return new WaitForSeconds(1.5f);
		centerDot.guiTexture.enabled = true;
		mouseLookScript.enabled = true;
		isUnpausing = false;
		yield return null;
	}

	//Fades in game sound and music
	public virtual IEnumerator AudioFadeIn(){
		var i = 0;
		// Steps the volume from 0 to 0.8 in tenths, about 1.35 seconds in all, then jumps to full
		// volume.
		while(i<9){
			AudioListener.volume = i * .1f;
			yield return new WaitForSeconds(0.15f);
			i++;
		}
		AudioListener.volume = 1;
	}

	//Fades out game sound and music
	public virtual IEnumerator AudioFadeOut(){
		// Goes from 0.9 down to 0.1. This uses scaled time, so PauseGame sets timeScale to 0 only
		// after its 1.5-second wait, leaving time for this to finish.
		var i = 9;
		while(i>0){
			AudioListener.volume = i * .1f;
			yield return new WaitForSeconds(0.15f);
			i--;
		}
		AudioListener.volume = 0;
	}

	//Boost meter graphics
	public virtual void OnGUI () {
		// The group width is meterAmount, so it crops the fixed 256x32 texture to show only the
		// filled part.
		GUI.BeginGroup (new Rect (Screen.width * 0.5f - boostMeter.width * 0.5f, Screen.height * 0.04f, meterAmount, 32));
		GUI.DrawTexture (new Rect (0, 0, 256, 32), boostMeter);
		GUI.EndGroup ();
	}
	
	public virtual void FixedUpdate() {
		//Moves the camera and slowly increases player's speed over time
		moveDirection = new Vector3 (Input.GetAxis ("Horizontal") * speed * Mathf.SmoothStep(0, 0.5F, Time.time), 0, Input.GetAxis ("Vertical") * speed * Mathf.SmoothStep(0, 1, Time.time));
		moveDirection = transform.TransformDirection(moveDirection);
		// Sets the velocity directly each step, which overrides any momentum the physics built up.
		transform.rigidbody.velocity = moveDirection;
	}

	public void Main () {}
}
