using UnityEngine;
using System.Collections;

public class Encyclopedia : MonoBehaviour {
	public int currentPage = 0;
	public bool subMenu = false;
	public GUITexture[] journal;
	public AudioClip openSound;
	public AudioClip closeSound;
	public AudioClip pageSound;
	public bool journalOpen;
		
	public virtual void Start () { 
		currentPage = 0;
		journalOpen = false;
		StartCoroutine(Journal());
	}
	
	public virtual void Update() {
		if(CameraMovement.showingCursor){
			// Hides the page while paused. journalOpen stays unchanged.
			journal[currentPage].enabled = false;
		}
		// This rebuilds the array every frame while the flag is set, with ten scene lookups each
		// time. It assumes every object exists and has a GUITexture.
		if(TreasureCollect.captainsLogCollected){
			journal = new GUITexture[10];
			journal[0] = GameObject.Find("Journal_Objectives").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[1] = GameObject.Find("Journal_Map").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[2] = GameObject.Find("Journal_Controls").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[3] = GameObject.Find("Journal_Amberjack").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[4] = GameObject.Find("Journal_Clownfish").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[5] = GameObject.Find("Journal_CoralPolyps").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[6] = GameObject.Find("Journal_LeopardSeal").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[7] = GameObject.Find("Journal_MoorishIdol").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[8] = GameObject.Find("Journal_Stingray").GetComponent(typeof(GUITexture)) as GUITexture;
			journal[9] = GameObject.Find("Journal_CaptainsLog").GetComponent(typeof(GUITexture)) as GUITexture;
		}
	}

	//Journal Script
	public virtual IEnumerator Journal(){
		while(true){
		//Opens up the journal to the current page it's supposed to show and make it visible, plays opening sound
			if(Input.GetKeyDown("j") && !journalOpen){
				journalOpen = true;
				audio.PlayOneShot(openSound);
				StartCoroutine(EnablePage());
		//Closes the journal if open, makes the current page not visible, and returns to the beginning page
			} else if (Input.GetKeyDown("j") && journalOpen){
				journalOpen = false;
				audio.PlayOneShot(closeSound);
				// Hides every page, not just the current one, so no page is left showing.
				for(var i = 0; i<journal.Length; i++){
					journal[i].enabled = false;
				}
				currentPage = 0;
			}
		//If journal is open, able to flip between pages
			if(journalOpen){
				if(Input.GetKeyDown("page down")){
					NextPage();
				}
				if(Input.GetKeyDown("page up")){
					PrevPage();
				}
			}
		yield return null;
		}
	}
	
	//Turns off the current page, if last page move back to the first page, turn on the new page, play sound
	public virtual void NextPage () {
		journal[currentPage].enabled = false;
		// Page turns wrap in both directions.
		if(currentPage == journal.Length-1){
			currentPage = 0;
		} else {
			currentPage++;
		}
		StartCoroutine(EnablePage());
	}
	
	//Turns off the current page, if first page move to the last page, turn on the new page, play sound
	public virtual void PrevPage () {
		journal[currentPage].enabled = false;
		if(currentPage == 0){
			currentPage = journal.Length - 1;
		} else {
			currentPage--;
		}
		StartCoroutine(EnablePage());
	}
	
	public virtual IEnumerator EnablePage () {
		journal[currentPage].enabled = true;
		AnimateText otherScript = journal[currentPage].GetComponent(typeof(AnimateText)) as AnimateText;
		// Each page must carry an AnimateText component. SendMessage calls TextAnim, and since it
		// returns an IEnumerator it runs as a coroutine.
		otherScript.SendMessage("TextAnim");
		// The page sound plays 0.3 seconds after the page appears.
		yield return new WaitForSeconds(.3f);
		audio.PlayOneShot(pageSound);
	}

	public void Main () {}
}
