/*
 * Holds the animator's IdleIndex at 101 while the player stays inside, and sets it back to 0 when
 * the player leaves.
 */
using UnityEngine;

public class RampaTrigger : MonoBehaviour 
{
	void OnTriggerStay(Collider other)
	{
		if(other.tag == "Player")
		{
			AnimationManager.Instance.animator.SetFloat("IdleIndex",101);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			AnimationManager.Instance.animator.SetFloat("IdleIndex",0);
		}
	}
}
