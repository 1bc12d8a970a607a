/*
 * When the player collides during Impulse, pushes the player's rigidbody up by Force minus 20,
 * using PlayerManager's ForceType, and plays the ramp animation.
 */
using UnityEngine;

public class RampaPunta : MonoBehaviour 
{
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "Player" && PlayerManager.Instance.State == PlayerState.Impulse)
		{
			collision.collider.gameObject.GetComponent<Rigidbody> ().AddForce (Vector3.up * (PlayerManager.Instance.Force - 20), PlayerManager.Instance.ForceType);
			AnimationManager.Instance.RampaImpulso();
		}
	}
}
