/*
 * A coin that spins at a random rate and can be pulled sideways by TrailerTrigger through MoveLF
 * or MoveRT. When the player or a trailer touches it, it hides, plays its sound and, in a run
 * started from the beginning, grants money and score scaled by the X2 or X3 state.
 */
using UnityEngine;

public class Coins : MonoBehaviour 
{
	public  int             ScoreAmount     =   10;
	public	AudioSource		SoundEffect;
	
	private float           Rotate;
    private bool            MoveToLF;
    private bool            MoveToRT;
	
	void Awake () 
	{
		// The sign of Rotate sets the spin direction, and its size in -2..2 sets the speed.
		Rotate				=	Random.Range(-2f,2f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// It turns only on Fps values 1, 5, 9 and so on, so the step is multiplied by 4. Example:
		// Rotate 1.5 at 60 fps turns 6 degrees on every fourth frame.
		if ( RaceManager.Instance.Fps % 4 == 1 && Time.timeScale > 0 )
		{
			gameObject.transform.Rotate(new Vector3(0,((Rotate*4) * (Time.deltaTime*60)) ,0));
		}
        
        // Each frame the coin lerps toward a point 12.5 past its current x, so it keeps drifting
        // about 0.83 units per frame at 60 fps and never settles. Its y eases toward the player's
        // height. MoveToLF wins if both flags are set.
        if ( MoveToLF )
        {
            gameObject.transform.position   =   new Vector3(   
                Mathf.Lerp(gameObject.transform.position.x , gameObject.transform.position.x + 12.5f , Time.deltaTime * 4 ) ,
                Mathf.Lerp(gameObject.transform.position.y , PlayerManager.Instance.gameObject.transform.position.y , Time.deltaTime * 4 ) ,                 
                gameObject.transform.position.z   );
        }
        else if ( MoveToRT )
        {
            gameObject.transform.position   =   new Vector3(   
                Mathf.Lerp(gameObject.transform.position.x , gameObject.transform.position.x - 12.5f , Time.deltaTime * 4 ) ,
                Mathf.Lerp(gameObject.transform.position.y , PlayerManager.Instance.gameObject.transform.position.y , Time.deltaTime * 4 ) ,                 
                gameObject.transform.position.z   );
        }
	}
	
	private void OnTriggerEnter(Collider other)
	{
        if (other.tag == "Player" || other.tag == "Trailer")
        {
			// The coin is deactivated, not destroyed, so it still exists after pickup.
			gameObject.SetActive(false);
			AudioManager.PlaySound(SoundEffect);
			// Normal pickup gives 1 money and ScoreAmount; X2 gives 2 and double; X3 gives 3 and
			// triple. Example: ScoreAmount 10 in X3 gives 3 money and 30 score.
			if (GameManager.Instance.FromStart) {
								if (PlayerManager.Instance.State != PlayerState.X2 && PlayerManager.Instance.State != PlayerState.X3) {
										DataManager.instance.UpdateMoney (1);
										DataManager.instance.UpdateCurrentScore (ScoreAmount);
								} else if (PlayerManager.Instance.State == PlayerState.X2) {
										DataManager.instance.UpdateMoney (2);
										DataManager.instance.UpdateCurrentScore (ScoreAmount * 2);
								} else {
										DataManager.instance.UpdateMoney (3);
										DataManager.instance.UpdateCurrentScore (ScoreAmount * 3);
								}
						}
        }
	}
    
    public  void MoveLF()
    {
        MoveToLF    =   true;
    }
    
    public  void MoveRT()
    {
        MoveToRT    =   true;
    }
}
