/*
 * Each frame checks static completion flags for photos, treasures and the captain's log, and once
 * all are set, shows a victory message for five seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelCompleted : MonoBehaviour
{

    public GameObject photoManager;
    public GameObject player;
    public GUIText victoryText;
    bool messageDisplayed = false;
 
    public void Update()
    {
        if (PhotoManager.allTaken == true && TreasureCollect.allCollected == true && TreasureCollect.captainsLogCollected == true && messageDisplayed == false)
        {
            StartCoroutine(VictoryText());
        }
    }

    public IEnumerator VictoryText()
    {
        // Set before the wait so later Update calls do not start the coroutine again.
        messageDisplayed = true;
        victoryText.guiText.text = "Congratulations! \n Your research here is complete. Feel free to relax and explore for a while \n before returning to the main menu.";
        yield return new WaitForSeconds(5);
        victoryText.guiText.text = " ";
    }


 
}
