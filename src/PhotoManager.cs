using UnityEngine;

public class PhotoManager : MonoBehaviour {
	public int photoSubjects;
	public int photosTaken;
	[System.NonSerialized]
	public static bool allTaken;

	public virtual void Start () {
		// A fresh level starts with no photos taken.
		photosTaken = 0;
		allTaken = false;
	}

	public virtual void IncrementPhoto () {
		photosTaken++;
		if(photosTaken >= photoSubjects){
			allTaken = true;
		}
	}

	public void Main () {}
}
