/*
 * Handles coins that touch parts of a trailer. The center part hides the coin and grants 1 money,
 * with no score, only in a run started from the beginning. The left part sends the coin toward -x
 * through MoveRT, and the right part toward +x through MoveLF; both need a Coins component on the
 * coin.
 */
using UnityEngine;

public class TrailerTrigger : MonoBehaviour 
{
	public					TriggerType		Trigger;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Coin") 
		{
			switch(Trigger)
			{
				case TriggerType.triggerCenter:
					if(GameManager.Instance.FromStart)
					{
						DataManager.instance.UpdateMoney(1);
					}
					other.gameObject.SetActive(false);
				break;
			
				case TriggerType.triggerLF:
					other.GetComponent<Coins>().MoveRT();
				break;
				
				case TriggerType.triggerRT:
					other.GetComponent<Coins>().MoveLF();
				break;
			}
		}
	}
}
