/*
 * Handles the player hitting an obstacle. The hit is ignored when the player is ducking under a
 * CanPassDown obstacle. Otherwise it plays a crash sound and, unless the player is already in a
 * protective or safe state, turns the first equipped item with id 2, 5 or 9 into the active state.
 * Unless the player is Inmune, it then resolves the hit: vulnerable states go through
 * UIManager.Cura, Normal smashes the obstacle for points, protective states play a helmet
 * animation and steer to a lane after 2 seconds, and Curita shudders and steers at once. Update
 * lifts a smashed obstacle and destroys it at y 100.
 */
using UnityEngine;

public class ObstacleTrigger : MonoBehaviour 
{
    public  bool    CanPassDown;
    public	int		ValueOnDestroy	= 10;
    public	bool	CanDestroy		= true;
    
    private GameObject  Parent;
    private float       value;
    private bool        DestroyAble;
    
    void Start()
    {
        // The obstacle must sit under an Activator, because Update reads Parent every frame.
        Parent  =   GetComponentInParent<Activator>().gameObject;
    }
    
    void OnTriggerEnter(Collider other)
    {
        // This check comes before the tag test, so while ducking under a passable obstacle, no
        // contact is handled at all.
        if ( CanPassDown && PlayerManager.Instance.lower )
        {
            return;
        }

        if ( other.tag == "Player" )
        {
            AudioManager.PlaySound(AudioManager.Instance.Choque);

			// The state test is inside the loop, so it is read again after each slot is checked.
			for(int a = 0 ; a < DataManager.instance.race_id.Count ; a++)
			{
				if(PlayerManager.Instance.State != PlayerState.Casco && PlayerManager.Instance.State != PlayerState.Defensa && PlayerManager.Instance.State != PlayerState.TobilleraRodillera && PlayerManager.Instance.State != PlayerState.Normal && PlayerManager.Instance.State != PlayerState.Sorpresa && PlayerManager.Instance.State != PlayerState.X2 && PlayerManager.Instance.State != PlayerState.X3)
				{
					switch(DataManager.instance.race_id[a])
					{
					case 2:
						{
							PlayerManager.Instance.PowerOff = -1;
							PlayerManager.Instance.restartState ();
							PlayerManager.Instance.Set_Sate_Manager (DataManager.instance.race_id [a]);
							// -1 marks a slot as used. The race slots match the last four
							// inventory entries: with 10 inventory entries, slot 1 maps to index
							// 7, so race_id may hold at most four entries.
							DataManager.instance.race_id[a]=(int)item_state.empty;
							DataManager.instance.inventory_id[DataManager.instance.inventory_id.Count -4+a]=(int)item_state.empty;
						}
						break;
						
					case 5:
						{
							PlayerManager.Instance.PowerOff = -1;
							PlayerManager.Instance.restartState ();
							PlayerManager.Instance.Set_Sate_Manager (DataManager.instance.race_id [a]);
							DataManager.instance.race_id[a]=(int)item_state.empty;
							DataManager.instance.inventory_id[DataManager.instance.inventory_id.Count -4+a]=(int)item_state.empty;
						}
						break;
						
					case 9:
						{
							PlayerManager.Instance.PowerOff = -1;
							PlayerManager.Instance.restartState ();
							PlayerManager.Instance.Set_Sate_Manager (DataManager.instance.race_id [a]);
							DataManager.instance.race_id[a]=(int)item_state.empty;
							DataManager.instance.inventory_id[DataManager.instance.inventory_id.Count -4+a]=(int)item_state.empty;
						}
						break;
					}
				}
			}

            // Inmune skips only the outcome below; the sound and any item already used are kept.
            if (!PlayerManager.Instance.Inmune ) 
            {
                if (PlayerManager.Instance.State != PlayerState.Normal && PlayerManager.Instance.State !=   PlayerState.Casco && PlayerManager.Instance.State !=   PlayerState.Defensa && PlayerManager.Instance.State !=   PlayerState.TobilleraRodillera && PlayerManager.Instance.State != PlayerState.Curita)
                {
                    if ( PlayerManager.Instance.State == PlayerState.Impulse )
                    {
                        // A crash during an impulse drops the world speed back to what it was
                        // before the boost.
                        RaceManager.Instance.WorldSpeed =   PlayerManager.Instance.SpeedBeforeImpulse;
                    }

                    UIManager.Instance.Cura();
                    AnimationManager.Instance.animator.SetBool("Curita",false);
                    AnimationManager.Instance.animator.SetBool("Choque",true);
                }
                else if ( PlayerManager.Instance.State == PlayerState.Normal && CanDestroy)
                {
                    DataManager.instance.UpdateCurrentScore ( ValueOnDestroy );
                    DestroyAble =   true;
                }
                else if ( PlayerManager.Instance.State 	==	PlayerState.Casco || PlayerManager.Instance.State 	==	PlayerState.Defensa || PlayerManager.Instance.State 	==	PlayerState.TobilleraRodillera)
                {
                    AnimationManager.Instance.SetCasco();
                    // canRotate stays false until RaceManager sees the player leave the protective
                    // states. The lane snap runs 2 seconds after the helmet animation.
                    Invoke("FindWayCasco",2);
                    RaceManager.Instance.canRotate=false;
                }
                else  if ( PlayerManager.Instance.State	==	PlayerState.Curita )
				{
					AnimationManager.Instance.SetEstremece();
					FindWayCasco();
				}
            }
        }
    }
	
	
	
	
	/// <summary>
	/// Uses the same x-band lane logic as UIManager.Cura, except that it does not check for the
	/// Stop state.
	/// </summary>
	private void FindWayCasco()
	{
		if ( PlayerManager.Instance.gameObject.transform.position.x  >=  2.5f )
		{
			
			if ( PlayerManager.Instance.gameObject.transform.position.x  <=  12.5f && PlayerManager.Instance.State   !=  PlayerState.Dead )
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
			if ( PlayerManager.Instance.gameObject.transform.position.x  >=  -12.5f && PlayerManager.Instance.State   !=  PlayerState.Dead )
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
			if ( PlayerManager.Instance.gameObject.transform.position.x  <  2.5f && PlayerManager.Instance.State   !=  PlayerState.Dead )
			{
				PlayerManager.Instance.TakeDesitionToMove( PositionToDesition.Center );
			}
		}
	}
    
    void Update()
    {
        if ( DestroyAble )
        {
            // Lerping toward y+200 at Time.deltaTime*2 raises the obstacle by 400*deltaTime per
            // frame, about 6.7 units at 60 fps.
            value = Mathf.Lerp  ( Parent.transform.position.y , Parent.transform.position.y + 200 , Time.deltaTime * 2 );
            Parent.transform.position   =   new Vector3 ( Parent.transform.position.x , value , Parent.transform.position.z);
        }
        
        // Reaching y 100 destroys the parent whether or not it was smashed.
        if ( Parent.transform.position.y >= 100 )
        {
            DestroyAble     =   false;
            Destroy(Parent);
        }
    }
}
