/*
 * Shows or hides this object's camera icon each frame, depending on whether the object is on
 * screen and closer to the main camera than photoDistance. With the camera equipped and F pressed
 * in range, it runs a one-time chain of coroutines: a flash and sound, then a brief slow-motion
 * pause, then effects, a photo count increment and removal of the icon.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(MeshRenderer))]
[System.Serializable]
public class TakePhotograph : MonoBehaviour
{
	public GameObject cam;
	public int photoDistance;
	public PhotoManager photoManagerScript;
	public AudioClip photoSound;
	public Light cameraFlash;
	public GameObject bubbleFX;
	public GameObject textFX;
	public GameObject correspondingCameraIcon;
	public bool alreadyTaken;
	public MouseLook mouseLookScript;
	
	public virtual void Start()
	{
		cam = GameObject.Find("Main Camera");
		cameraFlash = (Light)GameObject.Find("Camera Flash").GetComponent(typeof(Light));
		photoManagerScript = (PhotoManager)GameObject.Find("PhotographManager").GetComponent(typeof(PhotoManager));
		audio.minDistance = 100;
		mouseLookScript = (MouseLook)GameObject.Find("Main Camera").GetComponent(typeof(MouseLook));
	}
	
	public virtual void Update()
	{
		var dist = Vector3.Distance(transform.position, cam.transform.position);
		// The object is in range only when dist is less than photoDistance. For example, with
		// photoDistance 10, a dist of 9.5 shows the icon and a dist of 10 hides it.
		if( renderer.isVisible && !(dist >= photoDistance) )
		{
			if( correspondingCameraIcon != null )
			{
				correspondingCameraIcon.guiTexture.enabled = true;
			}
			else
			{
				// Without an icon, Update returns before the key check, so no photo can be taken.
				return;
			}
		}
		else
		{
			if( correspondingCameraIcon != null )
			{
				correspondingCameraIcon.guiTexture.enabled = false;
			}
			else
			{
				return;
			}
		}
		if( DepthDisplay.cameraEquipped )
		{
			if( renderer.isVisible && !(dist >= photoDistance) && Input.GetKeyDown("f") )
			{
				// alreadyTaken is set as soon as the sequence starts, so repeated F presses are
				// ignored.
				if( !alreadyTaken )
				{
					StartCoroutine(TakePhoto());
				}
			}
		}
	}
	
	public virtual IEnumerator TakePhoto()
	{
		alreadyTaken = true;
		audio.PlayOneShot(photoSound, 0.5f);
		cameraFlash.intensity = 1.5f;
		yield return new WaitForSeconds(0.1f);
		cameraFlash.intensity = 0;
		StartCoroutine(SlowmoEffect());
	}
	
	public virtual IEnumerator SlowmoEffect()
	{
		mouseLookScript.enabled = false;
		Time.timeScale = 0.01f;
		// WaitForSeconds counts scaled time, so at a timeScale of 0.01 this wait lasts about one
		// real second.
		yield return new WaitForSeconds(0.01f);
		Time.timeScale = 1;
		mouseLookScript.enabled = true;
		StartCoroutine(IncrementCounterAndDestroy());
	}
	
	public virtual IEnumerator IncrementCounterAndDestroy()
	{
		Instantiate(textFX, transform.position, Quaternion.FromToRotation(Vector3.forward, Vector3.up));
		photoManagerScript.IncrementPhoto();
		Instantiate(bubbleFX, transform.position, Quaternion.FromToRotation(Vector3.forward, Vector3.up));
		yield return new WaitForSeconds(0.2f);
		// Once the icon is destroyed, the null checks above end every later Update early.
		Destroy(correspondingCameraIcon);
	}
}
