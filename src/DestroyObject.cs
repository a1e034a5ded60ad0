/*
 * Destroys its own game object five seconds after it starts.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour {
	public virtual void Start () {
		Destroy (gameObject, 5.0f);
	}
	
	public void Main () {}
}
