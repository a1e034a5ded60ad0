using UnityEngine;

public class ReturnToMenu : MonoBehaviour {
	// Enabled by CameraMovement only while the game is paused.
	public virtual void OnGUI () {
		if(GUI.Button(new Rect(Screen.width * 0.5f - 75, Screen.height * 0.5f - 20, 150, 40), "Return to Menu")){
			Time.timeScale = 1;
			CameraMovement.showingCursor = false;
			// Level 0 is the main menu.
			Application.LoadLevel(0);
		}
	}

	public void Main () {}
}
