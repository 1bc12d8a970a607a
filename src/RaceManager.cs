/*
 * Singleton that runs the race each frame. While StartRace is set, it picks an acceleration from
 * PlayerManager's state and power-up timer, then advances WorldSpeed and Dificulty by frame time.
 * It also keeps a wrapping frame counter, Fps, which AutoMovile and Coins read so they work only
 * on some frames. When no quality level is stored yet, it shows the tutorial screen and tunes
 * graphics quality from the frame rate that the FPS script passes in once a second through
 * setFrameRate.
 */
using UnityEngine;

public class RaceManager : MonoBehaviour 
{
    public   static RaceManager  Instance;
	public   bool           StartRace;
	public   float          WorldSpeed;
	public   float          Aceleration;
	public   float          Dificulty;
	public	 Vector3		RangeDificulty;
	public	 int			EspecialLevel;
	public	 GameObject     SpecialLevelGO;
	public   GameObject[]   Blocks;
	public   int            Fps;
	public   bool           Tunel;
	private  int            FrameRate;
	private  float          time2;
	[HideInInspector]
	public   bool           time2active;
	private  bool           LastPass;
	public   GameObject     TutoScreen;

	private bool planear = true;
	private float InitalSpeed;
	public bool canRotate = true;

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

		// The revive price read by UIManager.Cura and charged by Active_Curita is reset to 4
		// whenever this component wakes.
		DataManager.instance.current_MoneyCurita = 4;

		// A negative stored Quality means no level has been saved yet, so quality tuning starts
		// one second later.
		if (DataManager.instance.Quality < 0) 
		{
			TutoScreen.SetActive(true);
			Invoke ("LastQualityCalculation",1);
		} 
		else 
		{
			QualitySettings.SetQualityLevel(DataManager.instance.Quality);
		}
	}
	
	void Update () 
	{
        // Fps cycles through 1..100: at 100 it is reset to 0 and then incremented, so the next
        // value is 1.
        if ( Fps > 99 )
        {
            Fps             =   0;
        }
        Fps                 +=  1;

		if ( StartRace )
		{
			if ( PlayerManager.Instance.State == PlayerState.Impulse )
			{

				// Near the start of an impulse, while PowerOff is within 0.05 of its full
				// TimeToPowerOff, the current speed is recorded as the base for the boost.
				if ( PlayerManager.Instance.PowerOff >= (PlayerManager.Instance.TimeToPowerOff - 0.05) )
				{
					InitalSpeed		=	WorldSpeed;
				}

				// During the impulse, speed rises at 0.02 until it is 0.04 above the base, then at
				// 0.0002. The PowerOff checks below run later, so they override this choice: with
				// PowerOff at 1.5 the result is -0.0197, and at 0.05 it is 0.0002.
				if ( WorldSpeed <= (InitalSpeed+0.04f) )
				{
					Aceleration		=	0.02f;
				}
				else
				{
					Aceleration		=	0.0002f;
				}

				if ( PlayerManager.Instance.PowerOff <= 0.1 )
				{
					Aceleration		=	0.0002f;
				}
				else if ( PlayerManager.Instance.PowerOff <= 2 && PlayerManager.Instance.PowerOff >= 0.1 )
				{
					Aceleration		=	-0.0197f;
				}
				
			}

			// Parachute and boots brake the world down to 0.05, then let it creep back up at
			// 0.0003.
			if ( PlayerManager.Instance.State == PlayerState.Paracaidas || PlayerManager.Instance.State == PlayerState.Botas )
			{
				if ( WorldSpeed > 0.05f )
				{
					Aceleration		=	-0.02f;
				}
				else
				{
					Aceleration		=	0.0003f;
				}
			}
			
			if ( PlayerManager.Instance.State == PlayerState.Planeador )
			{
				// planear latches so that upward gravity is set only while it is true. Once the
				// player rises above y 1228, rigidbody gravity is switched off and the latch is
				// re-armed.
				if ( planear )
				{
					Physics.gravity = Vector3.up * 100;
					planear = false;
				}

				if (PlayerManager.Instance.gameObject.transform.position.y > 1228 && planear == false)
				{
					PlayerManager.Instance.gameObject.GetComponent<Rigidbody> ().useGravity = false ;
					planear = true;
				}

				// As the glider timer runs out, rigidbody gravity is turned back on and
				// PlayerManager.NormalizeGravity is scheduled 0.05 seconds later.
				if ( PlayerManager.Instance.PowerOff <= 0.05f )
				{
					PlayerManager.Instance.Invoke("NormalizeGravity",0.05f);
					PlayerManager.Instance.gameObject.GetComponent<Rigidbody>().useGravity = true;
				}
			}

			// canRotate is set back to true on every frame in which the player is not in one of
			// the three protective states. ObstacleTrigger clears it when a protected hit happens.
			if(PlayerManager.Instance.State != PlayerState.Casco && PlayerManager.Instance.State != PlayerState.Defensa && PlayerManager.Instance.State != PlayerState.TobilleraRodillera)
			{
				Instance.canRotate=true;
			}

			// Speed only changes while it is below 0.08, except during Impulse, where it can go
			// past 0.08 and also fall through the negative rate.
			if ( WorldSpeed < 0.08f || PlayerManager.Instance.State == PlayerState.Impulse )
			{
				WorldSpeed 	   		+=  Time.deltaTime * Aceleration;
			}

			Dificulty 		   		+=  Time.deltaTime;
		}
		// time2 wraps to 0 once it passes 100 seconds. It advances even when the race has not
		// started.
		if ( time2 > 100 )
		{
			time2					=	0;
		}
		else
		{
			time2					+=  Time.deltaTime;
		}
	}
	/// <summary>
	/// Steps quality up every 2 seconds while the reported frame rate is above 55, until level 4,
	/// and down while it is below 25, until level 0. It saves the level once the rate settles
	/// between 25 and 55 or a limit is reached. Example: 60 fps at level 2 raises the level to 3
	/// and checks again 2 seconds later.
	/// </summary>
	private void LastQualityCalculation()
	{
		if (FrameRate > 55) {
			if (QualitySettings.GetQualityLevel () == 4) {
				DataManager.instance.Quality = QualitySettings.GetQualityLevel ();
				return;
			}
			QualitySettings.IncreaseLevel ();
			Invoke ("LastQualityCalculation", 2);
		} else if (FrameRate < 25) {
			if (QualitySettings.GetQualityLevel () == 0) {
				DataManager.instance.Quality = QualitySettings.GetQualityLevel ();
				return;
			}
			QualitySettings.DecreaseLevel ();
			Invoke ("LastQualityCalculation", 2);
		} else {
			DataManager.instance.Quality = QualitySettings.GetQualityLevel ();
			return;
		}
	}
	/// <summary>
	/// Called once a second by FPS.printFPS with that second's frame count.
	/// </summary>
	public void setFrameRate(int fps)
	{
		FrameRate = fps;
	}
}
