/*
 * On each physics step that a collider stays in this trigger, it refills the boost meter of the
 * CameraMovement on Main Camera.
 */
using UnityEngine;

public class BubblePickup : MonoBehaviour {
	private CameraMovement otherScript;

	public virtual void Awake () {
		otherScript = GameObject.Find("Main Camera").GetComponent(typeof(CameraMovement)) as CameraMovement;
	}
		
	public virtual void OnTriggerStay(Collider hit){
		otherScript.RebuildBoostMeter();
	}
	
	public void Main () {}
}
