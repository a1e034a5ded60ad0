/*
 * Empty MonoBehaviour whose only member, Main, does nothing.
 */
using UnityEngine;

public class AITest : MonoBehaviour {
	
	public void Main () {}
}
