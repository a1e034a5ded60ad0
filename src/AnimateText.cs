/*
 * When run as a coroutine, TextAnim eases the object's x position from startPosition to
 * endPosition and leaves y and z unchanged.
 */
using UnityEngine;
using System.Collections;

public class AnimateText : MonoBehaviour {
	public float startPosition = -1f;
	public float endPosition = .5f;
	public float speed = 1;
	public float moveRate = 1f;
	private float startTime;

	public virtual void Start(){
		startTime = Time.time;
	}

	public virtual IEnumerator TextAnim(){
		// With moveRate 1 the slide takes about one second, and with moveRate 2 it takes about
		// half a second.
		for(float i = 0; i < 1; i+= Time.deltaTime * moveRate){
			float v = Mathf.Lerp(startPosition, endPosition, Mathf.SmoothStep(0, 1, i));
			Vector3 temp = transform.position;
			temp.x = v;
			transform.position = temp;
			yield return null;
		}
	}
	
	public void Main () {}
}
