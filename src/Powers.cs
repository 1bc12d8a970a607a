/*
 * When the player enters, reseeds Random with the whole seconds of Time.time, draws a state id
 * from 0..6 and applies it after resetting the current state. Two pickups within the same second
 * give the same id.
 */
using UnityEngine;

public class Powers : MonoBehaviour 
{
	
	void Start () 
	{
	}

	void OnTriggerEnter(Collider other)
	{
        if (other.tag == "Player")
        {
			Random.seed = (int)Time.time;
			int Value = Random.Range(0,7);
			
            PlayerManager.Instance.restartState();
            PlayerManager.Instance.Set_Sate_Manager(Value);
        }
    }

}
