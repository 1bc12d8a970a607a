/*
 * Singleton for the in-race UI. Each frame it shows the death screen when the player is dead,
 * shows the timer background while a timed power is running, and closes an unused revive offer
 * when its timer runs out, which kills the player. Pause and TutoPause toggle Time.timeScale. Cura
 * is called on a crash: it either kills the player or stops them and opens the revive panel with a
 * 3-second timer, and Active_Curita is the purchase that answers that panel. The selected_* flags
 * give each panel's default button focus once per showing instead of every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour 
{
    public   static UIManager   Instance;
    public   Image              Crono;
    public   Image              CronoBackGround;
    public   Text               CronoNumber;
    public   GameObject         PauseScreen;
    public   GameObject         DeadScreen;
    public   GameObject         Curita;

    private  bool               selected_dead;
    private  bool               selected_pause;
    private  bool               selected_curita;
    private  bool               powerActive;

    void Awake () 
    {
        // VERIFICAMOS QUE NO EXISTA UNA INSTANCIA 
        if ( Instance == null )
        {
            // LA ESTABLECEMOS
            Instance = this;
        }
        //SI YA EXISTE UNA INSTANCIA, AUTODESTRUIMOS EL GAMEOBJECT
        else if ( Instance != this ) {
            // ..Y DESTRUIMOS ESTA INSTANCIA
            Destroy ( gameObject );    
        }

        if ( DeadScreen )
        {
            // The death screen starts hidden and is only shown from Update.
            DeadScreen.SetActive(false);

            if (selected_dead)
            {
                selected_dead = true;
            }
        }
    }

    void Update()
    {

        Desactive_Curita();

        if ( PlayerManager.Instance.State   ==  PlayerState.Dead )
        {
            if ( DeadScreen )
            {
                DeadScreen.SetActive(true);

                if ( !selected_dead )
                {
                    // The death screen needs a child named "Restart" holding a Button. The flag
                    // stops Select from running on every frame while dead.
                    DeadScreen.transform.FindChild("Restart").GetComponent<Button>().Select();
                    selected_dead = true;
                }
            }
            
            // CleanBuffer is called on every frame for as long as the player stays dead.
            PlayerManager.Instance.CleanBuffer();
        }

        // A TimeToPowerOff of 0 means no timed power is active, so the timer graphic is hidden.
        if ( PlayerManager.Instance.TimeToPowerOff == 0 || PlayerManager.Instance.State   ==  PlayerState.Dead )
        {
            CronoBackGround.gameObject.SetActive(false);
        }
        else
        {
            CronoBackGround.gameObject.SetActive(true);
        }

    }
    
    public void Pause()
    {
        // Pausing is refused while the revive panel is open. Any call that does not pause sets the
        // time scale back to 1 and hides the pause screen.
        if ( Time.timeScale > 0 && !Selected_Curita )
        {
            Time.timeScale = 0;
            PauseScreen.SetActive(true);

            if ( !selected_pause )
            {
                // The pause screen needs a child named "Continuar" holding a Button.
                PauseScreen.transform.FindChild("Continuar").GetComponent<Button>().Select();
                selected_pause = true;
            }

        }
        else
        {
            Time.timeScale = 1;
            PauseScreen.SetActive(false);

            if ( selected_pause )
            {
                selected_pause = false;
            }
        }
        
    }
    /// <summary>
    /// First nudges the player toward a lane by x band. Between 2.5 and 12.5, a toTranslate of 0
    /// becomes 12.5, and an existing 12.5 leads to a Left move. The band from -2.5 to -12.5 is the
    /// mirror image, and the band between -2.5 and 2.5 leads to a Center move. Example: at x 7 with
    /// toTranslate 0, the target becomes 12.5.
    /// </summary>
    public  void    Cura()
    {
        if ( PlayerManager.Instance.gameObject.transform.position.x  >=  2.5f )
        {

            if ( PlayerManager.Instance.gameObject.transform.position.x  <=  12.5f && PlayerManager.Instance.State   !=  PlayerState.Dead && PlayerManager.Instance.State  != PlayerState.Stop )
            {
                if ( 	PlayerManager.Instance.toTranslate == 0 )
                {
                    PlayerManager.Instance.toTranslate	=	12.5f;
                }
                else if ( PlayerManager.Instance.toTranslate == 12.5f )
                {
                    PlayerManager.Instance.TakeDesitionToMove( PositionToDesition.Left );
                }
            }
        }

        if ( PlayerManager.Instance.gameObject.transform.position.x  <=  -2.5f )
        {
            if ( PlayerManager.Instance.gameObject.transform.position.x  >=  -12.5f && PlayerManager.Instance.State   !=  PlayerState.Dead && PlayerManager.Instance.State  != PlayerState.Stop )
            {
                if ( 	PlayerManager.Instance.toTranslate == 0 )
                {
                    PlayerManager.Instance.toTranslate	=	-12.5f;
                }
                else if ( PlayerManager.Instance.toTranslate == -12.5f )
                {
                    PlayerManager.Instance.TakeDesitionToMove( PositionToDesition.Rigth );
                }
            }
        }

        if ( PlayerManager.Instance.gameObject.transform.position.x  >  -2.5f )
        {
            if ( PlayerManager.Instance.gameObject.transform.position.x  <  2.5f && PlayerManager.Instance.State   !=  PlayerState.Dead && PlayerManager.Instance.State  != PlayerState.Stop )
            {
                PlayerManager.Instance.TakeDesitionToMove( PositionToDesition.Center );
            }
        }

        // With fewer coins than the revive price and no offer open, the player dies at once. With
        // enough coins, the offer opens once, and a second crash while it is open changes nothing
        // here.
        if (DataManager.instance.money < DataManager.instance.current_MoneyCurita && !Selected_Curita)
        {
            PlayerManager.Instance.SetDeat();
        }
        else if ( ! selected_curita )
        {
            PlayerManager.Instance.PowerOff = -1;
            PlayerManager.Instance.restartState();
            Curita.SetActive(true);
            Curita.transform.FindChild("Curame").GetComponent<Button>().Select();
            // The 3-second offer timer runs through PowerOff, which Desactive_Curita watches.
            // SetStop followed by SetStartRace halts the player while the panel is up.
            PlayerManager.Instance.PowerOff = 3;
            PlayerManager.Instance.TimeToPowerOff = 3;
            selected_curita = true;
            PlayerManager.Instance.Ground = true;
            PlayerManager.Instance.SetStop();
            PlayerManager.Instance.SetStartRace();
        }
    }
    /// <summary>
    /// Runs on every Update. When an offer is open and its timer has dropped to 0.01 or below, it
    /// closes the panel and kills the player.
    /// </summary>
    public void     Desactive_Curita() 
    {
        if (selected_curita && PlayerManager.Instance.PowerOff <= 0.01f)
        {
			RaceManager.Instance.canRotate=true;
            Curita.SetActive(false);
            selected_curita = false;
            PlayerManager.Instance.SetStartRace();
            PlayerManager.Instance.SetDeat();

        }
    }
    /// <summary>
    /// Charges the current revive price and clears the timer. Clearing selected_curita here means
    /// the next Desactive_Curita does nothing, so the player is not killed. The player state is
    /// then set through Set_Sate_Manager(4).
    /// </summary>
    public  void    Active_Curita()
    {
        AnimationManager.Instance.animator.SetBool("Choque",false);
        AnimationManager.Instance.animator.SetBool("Curita",true);
        DataManager.instance.money -= DataManager.instance.current_MoneyCurita;
        PlayerManager.Instance.PowerOff = -1;
        PlayerManager.Instance.TimeToPowerOff = 0;
        PlayerManager.Instance.restartState();
        Curita.SetActive(false);
        selected_curita = false;
        PlayerManager.Instance.SetStartRace();
        DataManager.instance.UpdateMoneyCurita();
        PlayerManager.Instance.Set_Sate_Manager(4);
        PlayerManager.Instance.Ground = true;
    }
    /// <summary>
    /// Same toggle as Pause, for the tutorial.
    /// </summary>
    public void TutoPause()
    {
        if ( Time.timeScale > 0 && !Selected_Curita )
        {
            Time.timeScale = 0;
            PauseScreen.SetActive(true);
            
            if ( !selected_pause )
            {
                PauseScreen.transform.FindChild("Continuar").GetComponent<Button>().Select();
                selected_pause = true;
            }
            
        }
        else
        {
            Time.timeScale = 1;
            PauseScreen.SetActive(false);
            
            if ( selected_pause )
            {
                selected_pause = false;
            }
        }    
    }
    public bool Selected_Curita
    {
        get
        {
            return selected_curita;
        }
        set
        {
            selected_curita = value;
        }
    }
    public bool Selected_Pause
    {
        get
        {
            return selected_pause;
        }
        set
        {
            selected_pause = value;
        }
    }

    public  void    SaveGameBT()
    {
        // The score list is updated before Save so that the saved data includes this run.
        DataManager.instance.UpdateScoreList();
        SaveAndLoad.instance.Save();
    }
    public  void    LoadGameBT()
    {
        SaveAndLoad.instance.Load();
    }
    public  void    RestartBT()
    {
        // Restarting reloads the "Race" scene, which creates new instances of these managers.
        DataManager.instance.LoadLevel("Race");
    }
}
