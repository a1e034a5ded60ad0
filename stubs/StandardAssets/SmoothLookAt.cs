// A small replacement for Unity's standard SmoothLookAt script: see README.md.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
	public Transform target;
	public float damping = 6;

	// Turns the object a little further toward its target each frame.
	public virtual void LateUpdate () {
		if(target == null){
			return;
		}
		Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
	}

	public void Main () {}
}
