/*
 * Releasing Jump eases the camera toward the next waypoint and stops viewDistance units behind it
 * along the camera's forward axis. canMove is false during a move, so further presses are ignored
 * until it ends.
 */
using UnityEngine;
using System.Collections;

public class CameraLerp : MonoBehaviour
{
	public int viewDistance = 20;
	public Transform[] camWaypoints;
	private int nextCamWaypoint;
	public bool canMove = true;
	public float camMoveRate = 1;
	
	public virtual void Start () {
		nextCamWaypoint = 1;
		canMove = true;
	}
	
	public virtual void Update () {
		if(Input.GetButtonUp("Jump") && canMove){
			StartCoroutine(MoveToTarget(camWaypoints[nextCamWaypoint]));
		}
	}
		
	public virtual IEnumerator MoveToTarget (Transform target) {
		canMove = false;
		var sourcePos = transform.position;
		var destPos = target.position - transform.forward * viewDistance;
		for(float i = 0; i < 1; i += Time.deltaTime * camMoveRate){
		transform.position = Vector3.Lerp(sourcePos, destPos, Mathf.SmoothStep(0, 1, i));
		yield return null;
		}
		nextCamWaypoint++;
		// Wraps the index, so with 3 waypoints it goes 1, 2, 0, 1.
		nextCamWaypoint %= camWaypoints.Length;
		canMove = true;
	}

	public void Main () {}
}
