using UnityEngine;

public class TreasureCollect : MonoBehaviour {
	public string foundText;
	[System.NonSerialized]
	public static bool captainsLogCollected;
	[System.NonSerialized]
	public static bool allCollected;
	private static int treasuresLeft;

	public virtual void Awake () {
		// Every collectible of a fresh level wakes before any of them starts, so the count is
		// cleared here and each treasure adds itself to it in Start.
		treasuresLeft = 0;
		captainsLogCollected = false;
		allCollected = false;
	}

	public virtual void Start () {
		if(gameObject.tag != "captainsLog"){
			treasuresLeft++;
		}
	}

	public virtual void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "MainCamera"){
			if(gameObject.tag == "captainsLog"){
				captainsLogCollected = true;
			} else {
				treasuresLeft--;
				if(treasuresLeft == 0){
					allCollected = true;
				}
			}
			// The text runs on the camera's DepthDisplay, since this object is removed below.
			DepthDisplay display = other.GetComponent(typeof(DepthDisplay)) as DepthDisplay;
			if(!display.dynamicTextDisplayed){
				display.StartCoroutine(display.DisplayDynamicText(foundText));
			}
			Destroy(gameObject);
		}
	}

	public void Main () {}
}
