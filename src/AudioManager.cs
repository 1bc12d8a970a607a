/*
 * Holds the game's audio sources in a scene instance, with static helpers that play, stop or pause
 * a given source. Music starts at Start only when GameManager's BackGround flag is on, and
 * PlaySound plays only while SFX is on; the other helpers ignore both flags.
 */
using UnityEngine;



public class AudioManager : MonoBehaviour {

    public static AudioManager Instance;

    public AudioSource BackGround;
    public AudioSource Caer;
    public AudioSource Chivichana;
    public AudioSource Choque;
    public AudioSource Monedas;
    public AudioSource Doblar;


    private void Awake()
    {
        
        //avoid duplication
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

    }

    private void Start()
    {
        if (GameManager.Instance.BackGround)
        {
            BackGround.Play();
        }
    }

    void Update ()
    {
    }

    public static void PlaySound(AudioSource audio)
    {
        if (GameManager.Instance.SFX)
        {
            // The flag is checked on each call, so turning SFX off blocks new sounds but does not
            // stop ones already playing.
            audio.Play();
        }
    }

    public static void StopSound(AudioSource audio)
    {
        audio.Stop();
    }

    public static void PauseSound(AudioSource audio)
    {
        audio.Pause();
    }

    public static void PlayBackGround(AudioSource audio)
    {
        audio.Play();
    }

}
