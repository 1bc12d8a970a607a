/*
 * Plays IdleEmpuje only when sound effects are on and the player is neither stopped nor dead;
 * StopAudio stops it with no checks.
 */
using UnityEngine;

public class PlayAnim :MonoBehaviour {

    public AudioSource IdleEmpuje;


    public void PlayAudio()
    {
        if (GameManager.Instance.SFX)
        {
            if (PlayerManager.Instance.State != PlayerState.Stop
                && PlayerManager.Instance.State != PlayerState.Dead)
            {
                IdleEmpuje.Play();
            }
        }
        
    }

    public void StopAudio()
    {
        IdleEmpuje.Stop();
    }

   
}
