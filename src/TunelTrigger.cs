/*
 * Sets RaceManager.Tunel when any collider enters and clears it when any collider exits, with no
 * tag check.
 */
using UnityEngine;

public class TunelTrigger : MonoBehaviour 
{
    void OnTriggerEnter() 
    {
        RaceManager.Instance.Tunel  =   true;
    }
    
    void OnTriggerExit() 
    {
        RaceManager.Instance.Tunel  =   false;
    }
}
