/*
 * On start, plays animOne at animSpeed on the base layer and animTwo on layer 1 at weight 0.4, so
 * the two clips blend.
 */
using UnityEngine;

public class AnimBlend : MonoBehaviour
{
	public string animOne;
	public string animTwo;
	public float animSpeed = 1.0f;

	// Use this for initialization
	public virtual void Start () {
		animation[animOne].speed = animSpeed;
		animation.Play(animOne);
		animation[animTwo].layer = 1;
		animation.Play( animTwo );
		animation[animTwo].weight = 0.4f;
	}
	
	public void Main () {}
}
