// A small replacement for Unity's standard MouseLook script: see README.md.
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public float sensitivityX = 15;
	public float sensitivityY = 15;
	public float minimumY = -60;
	public float maximumY = 60;
	private float rotationX;
	private float rotationY;

	// Turns the object by the mouse: "Mouse X" turns it about y, "Mouse Y" tips it up or down.
	public virtual void Update () {
		rotationX += Input.GetAxis("Mouse X") * sensitivityX;
		rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivityY, minimumY, maximumY);
		transform.rotation = Quaternion.Euler(-rotationY, rotationX, 0);
	}

	public void Main () {}
}
