/*
 * While the main camera is within flashDistance, makes the material's specular color flash to
 * flashColor for 0.1 s, then holds normalColor for 0.4 s. Start overwrites any inspector values
 * for both colors and the player before the coroutine begins.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlashObject : MonoBehaviour
{
    public Color normalColor;
    public Color flashColor;
    public GameObject player;
    public float flashDistance = 12f;
    public void Start()
    {
        normalColor = new Color(0.5f, 0.5f, 0.5f, 1);
        flashColor = new Color(500, 500, 500, 500);
        player = GameObject.Find("Main Camera");
        StartCoroutine(Flash());
    }

    public IEnumerator Flash()
    {
        while (true)
        {
            if (Vector3.Distance(transform.position, player.transform.position) < flashDistance)
            {
                renderer.material.SetColor("_SpecColor", flashColor);
                yield return new WaitForSeconds(0.1f);
                renderer.material.SetColor("_SpecColor", normalColor);
                yield return new WaitForSeconds(0.4f);
            }
            // Yielding on every pass keeps the endless loop from stalling the frame while the
            // camera is out of range.
            yield return null;
        }

    }

}
