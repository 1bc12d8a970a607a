/*
 * Persistent singleton holding the sound and music switches and gating menu buttons on the first
 * run. Shortly after Awake it disables every button in Botones while DataManager.FirstTime is true
 * and enables them otherwise. Customization clears FirstTime, but the buttons change only when
 * CheckFirstTime runs again. SwitchBackGround flips the music flag and starts or stops the music
 * source.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    public static GameManager Instance;

    public bool SFX = true;
    public bool BackGround = true;
    public bool FromStart;
    public float FrameRateAdjust;

    public AudioSource AudioCompra;
    public Button[] Botones;


    void Awake()
    {
        // create a singleton
        // make surethere is only one instace of this class in the game.

        // If there is no instance, make this gameobject the current instance
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // If there is already an instance, and it's not this one, hand it this scene's buttons
            // and destroy this game object
            Instance.Botones = Botones;
            Destroy(gameObject);
        }

        // Passing Instance rather than this means a duplicate's call marks the surviving object,
        // not itself.
        DontDestroyOnLoad(Instance.gameObject);

        // The delay moves the check out of Awake into a later Invoke callback, after the scene's
        // Awake calls have run.
        Instance.Invoke("CheckFirstTime", 0.001f);
    }


   void CheckFirstTime()
    {
        if (DataManager.instance.FirstTime)
        {
            foreach (Button bot in Botones)
            {
                bot.interactable = false;
            }
        }
        else
        {
            foreach (Button bot in Botones)
            {
                bot.interactable = true;
            }
        }
    }

    public void Customization()
    {
        if (DataManager.instance.FirstTime)
        {
            DataManager.instance.FirstTime = false;
        }
    }

    public void SwitchSFX()
    {
        SFX = !SFX;
    }

    public void SwitchBackGround()
    {
        BackGround = !BackGround;

        // The source's actual playing state, not the new flag, decides whether it is stopped or
        // started.
        if (AudioManager.Instance.BackGround.isPlaying)
        {
            
            AudioManager.StopSound(AudioManager.Instance.BackGround);
        }
        else
        {
            AudioManager.PlayBackGround(AudioManager.Instance.BackGround);
        }
    }


}
