/*
 * Adds Value to the current score each time an object tagged Player enters the trigger.
 */
using UnityEngine;

public class IncrementScore : MonoBehaviour 
{
    public int Value;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            DataManager.instance.UpdateCurrentScore ( Value );
        }
    }
}
