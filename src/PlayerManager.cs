/*
 * Drives the player cart as a scene-wide singleton. Keys on the Windows editor and player, or
 * touch swipes on Android, are turned into Combos entries and queued in buffer. ExecuteAction
 * takes the head of that queue every 0.07 s and changes lane, jumps or crouches. A lane change
 * only sets toTranslate, and the LateUpdate movement routines ease the x position toward it each
 * frame. Power-up items set State and the PowerOff/TimeToPowerOff pair, which Update counts down
 * on the UIManager timer before calling restartState. TakeDesitionToMove casts rays to pick a free
 * lane or kill the player, and Start dresses the character and cart from DataManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    /*State section*/
    #region
    
    public float TranslateSmoot = 20f;
    /// <summary>
    /// Size of the upward push in Jump, applied with the ForceType mode, so the resulting jump
    /// height depends on both values and on the Rigidbody mass.
    /// </summary>
    public float Force = 1f;
    /// <summary>
    /// Set and cleared by collisions with objects tagged or named "Ground". Jump, tryJump and
    /// tryCrouch only act while it is true.
    /// </summary>
    public bool Grounded = true;
    /// <summary>
    /// Drives most decisions: Dead and Stop block input and power-ups, and Casco, Defensa,
    /// TobilleraRodillera and Curita protect the player in TakeDesitionToMove.
    /// </summary>
    public PlayerState State = PlayerState.Running;
    [HideInInspector]
    public PlayerState LastState;
    /// <summary>
    /// Singleton reference assigned in Awake. Other methods of this class read and write the player
    /// through it as well as through this.
    /// </summary>
    public static PlayerManager Instance;
    /// <summary>
    /// Target x of the lane the cart is heading for. The code uses 12.5, 0 and -12.5, and the
    /// movement routines lerp transform.position.x toward it every frame.
    /// </summary>
    public float toTranslate;

    
    /// <summary>
    /// Passed to Rigidbody.AddForce in Jump together with Force.
    /// </summary>
    public ForceMode ForceType;
    [HideInInspector]
    public bool lower;

    #endregion
    /*End state section*/

    /*Combos section*/
    #region
    Queue<Combos> buffer = new Queue<Combos>();
    /// <summary>
    /// Scratch entry whose keycode, and usually destination, are filled in just before each Enqueue
    /// into buffer.
    /// </summary>
    Combos combo;
    /// <summary>
    /// Screen position where the current touch began, stored on TouchPhase.Began.
    /// </summary>
    public Vector2 startPos;
    public Vector2 direction;
    /// <summary>
    /// Latest finger position while the touch moves.
    /// </summary>
    public Vector2 endPos;
    /// <summary>
    /// Absolute x and y distance between startPos and endPos. Its larger component decides whether
    /// a swipe is horizontal or vertical.
    /// </summary>
    public Vector2 diferencia;

    /// <summary>
    /// Armed while a swipe may still produce an action. It is cleared after one action is queued
    /// and re-armed when the touch ends, so each swipe gives at most one action.
    /// </summary>
    public bool directionChosen = true;
    /// <summary>
    /// True while the finger has moved since the last touch end. Without it a tap with no movement
    /// would reuse the old diferencia.
    /// </summary>
    public bool inMoved = true;

    /// <summary>
    /// Blocks a second jump for 0.1 s after Jump; ActivateCanJump re-enables it through Invoke.
    /// </summary>
    private bool canJump = true;
    /// <summary>
    /// Recomputed every frame by ActivateCanMove. While false, buffered left and right moves wait
    /// at the head of the queue.
    /// </summary>
    public bool canMove = true;
    /// <summary>
    /// Cleared when a crouch starts and set again one second later by NormalizeCrouch, so crouches
    /// cannot overlap.
    /// </summary>
    public bool canCrouch = true;

    /// <summary>
    /// Scene gravity saved in Awake. NormalizeGravity restores it after Crouch replaces
    /// Physics.gravity.
    /// </summary>
    private Vector3 gravity;

    public bool Inmune;

    /// <summary>
    /// Chooses what restartState switches to when a power-up ends: LastState when true, Running
    /// when false.
    /// </summary>
    public bool GoToLastState;
    
    /// <summary>
    /// Pending jumps, capped at 1 by ExecuteAction and consumed by tryJump once the cart is
    /// grounded. A Down key press or CleanBuffer clears it.
    /// </summary>
    public int numbersJumps = 0;
    /// <summary>
    /// Pending crouch flag as a count: ExecuteAction raises it only from 0 to 1, tryCrouch acts
    /// when it is 1, and NormalizeCrouch lowers it again after one second.
    /// </summary>
    public int numbersCrouch = 0;
    
    #endregion
    /*End combos section*/

    #region Count Time
    [HideInInspector]
    public float TimeToPowerOff;
    /// <summary>
    /// PowerOff is the seconds left on the active power-up and TimeToPowerOff is the full duration.
    /// Their ratio fills the UI timer, and a value of zero or below ends the power-up in Update.
    /// </summary>
    [HideInInspector]
    public float PowerOff;
    #endregion

    /// <summary>
    /// Every layer except layer 10, so the obstacle raycasts in TakeDesitionToMove ignore objects
    /// on that layer.
    /// </summary>
    private int layerMask = ~(1 << 10);
    private RaycastHit hitleft;
    private RaycastHit hitright;
    /// <summary>
    /// Ray distances used by TakeDesitionToMove. Each is reset to 0 after a decision, and 0 is read
    /// as "nothing hit".
    /// </summary>
    private float distanceToLeft = 0;
    private float distanceToRight = 0;
    private float distanceToForwardLeft = 0;
    private float distanceToForwardRigth = 0;

    PositionToDesition position;

    #region Objects

    /// <summary>
    /// Enabled only while the Trailer power-up is active. Awake hides it, and restartState and
    /// QuitTrailer hide it again.
    /// </summary>
    public GameObject TrailerTrigger;
    /// <summary>
    /// Casco is shown in Start when any race slot holds item 2, and SetCasco destroys it.
    /// StartRaceButton is hidden when Return starts the race.
    /// </summary>
    [Header("Objects")]
    public GameObject Casco;
    public GameObject StartRaceButton;
    public GameObject StarRace;

    #endregion

    #region Speed

    /// <summary>
    /// World speed captured by the first SetImpulse while this is still 0. A second impulse keeps
    /// the value from the first.
    /// </summary>
    public float SpeedBeforeImpulse;
    public float maxdistance;

    #endregion

    void Awake()
    {
		// Keeps one PlayerManager: the first instance registers itself and any later one destroys
		// its own GameObject.
		if (Instance == null)
		{
			Instance = this;
		}
		
		else if (Instance != this)
		{
			Destroy(gameObject);
		}

        // Captured before any Crouch can overwrite Physics.gravity. Otherwise NormalizeGravity
        // would restore the boosted value.
        gravity = Physics.gravity;

        // The trailer trigger must start inactive so it only works during the Trailer state.
        TrailerTrigger.SetActive(false);
    }

    void Start()
    {
        // Any race slot holding item id 2 shows the helmet, the same id that Set_Sate_Manager maps
        // to SetCasco.
        for (int i = 0; i < DataManager.instance.race_id.Count; i++)
        {
            if (DataManager.instance.race_id[i] == 2)
            {
                Casco.SetActive(true);
            }
        }

        if (DataManager.instance.race_id[2] == 2)
        {
        }

        // Starts the buffered-action loop: ExecuteAction runs every 0.07 s, first after 0.07 s, so
        // at most about 14 queued actions are handled per second. The method is found by its
        // string name.
        InvokeRepeating("ExecuteAction", 0.07f, 0.07f);

        #region

        // For each outfit group, the first active child is switched off and the child named in
        // character_configuration is switched on. If no child is active, nothing changes for that
        // group. A missing name makes FindChild return null and the chained call throws.
        GameObject a = GameObject.Find("Player/Player grp/Character/Ninos/Grp_Nino/Grp_Skin");
       
        for (int j = 0; j < a.transform.childCount; j++)
        {
            if (a.transform.GetChild(j).gameObject.activeSelf)
            {
                a.transform.GetChild(j).gameObject.SetActive(false);
                a.transform.FindChild(DataManager.instance.character_configuration.gpr_skin_element).gameObject.SetActive(true);
                break;
            }
        }

        a = GameObject.Find("Player/Player grp/Character/Ninos/Grp_Nino/Grp_Hair");
        for (int k = 0; k < a.transform.childCount; k++)
		{
			if (a.transform.GetChild(k).gameObject.activeSelf == true)
			{
				a.transform.GetChild(k).gameObject.SetActive(false);
				// Here a is repointed to the chosen hair object so the colour can be applied to
				// its SkinnedMeshRenderer.
				a = a.transform.FindChild(DataManager.instance.character_configuration.gpr_hair_element).gameObject;
				// Each channel of hair_color is cast to byte to build a Color32. Setting
				// renderer.material gives this renderer its own material instance, so other
				// objects sharing the material keep their colour.
				Color32 interpol = new Color32((byte)DataManager.instance.character_configuration.hair_color.r, (byte)DataManager.instance.character_configuration.hair_color.g, (byte)DataManager.instance.character_configuration.hair_color.b, (byte)DataManager.instance.character_configuration.hair_color.a);
				a.SetActive(true);
				a.GetComponent<SkinnedMeshRenderer>().material.color = interpol;
				break;
			}
		}
	
        a = GameObject.Find("Player/Player grp/Character/Ninos/Grp_Nino/Grp_Short");
        for (int l = 0; l < a.transform.childCount; l++)
		{
            if (a.transform.GetChild(l).gameObject.activeSelf == true)
            {
				a.transform.GetChild(l).gameObject.SetActive(false);
				a.transform.FindChild(DataManager.instance.character_configuration.gpr_short_element).gameObject.SetActive(true);
				break;
            }
        }

        a = GameObject.Find("Player/Player grp/Character/Ninos/Grp_Nino/Grp_T-Shirt");
        
        for (int m = 0; m < a.transform.childCount; m++)
        {
            if (a.transform.GetChild(m).gameObject.activeSelf)
            {
                a.transform.GetChild(m).gameObject.SetActive(false);
                a.transform.FindChild(DataManager.instance.character_configuration.gpr_tshirt_element).gameObject.SetActive(true);
                break;
            }
        }
        #endregion

        #region

        // Cart upgrades are children of Upgrades with fixed names, and they are enabled from
        // upgrade_status when an entry equals 2.
        a = GameObject.Find("Player/Player grp/Character/Upgrades");

        // Index n maps to the pieces in order: 0 Aleron, 1 Asiento, 2 Defensa, 3 Gomas. Only the
        // first four status entries are read.
        for (int n = 0; n < 4; n++)
        {
            switch (n)
            {
                case 0:
                    if (DataManager.instance.upgrade_status[n] == (int)item_state.purchased)
                    {
                        a.transform.FindChild("Aleron").gameObject.SetActive(true);
                    }
                    break;
                case 1:
                    if (DataManager.instance.upgrade_status[n] == (int)item_state.purchased)
                    {
                        a.transform.FindChild("Asiento").gameObject.SetActive(true);
                    }
                    break;
                case 2:
                    if (DataManager.instance.upgrade_status[n] == (int)item_state.purchased)
                    {
                        a.transform.FindChild("Defensa").gameObject.SetActive(true);
                    }
                    break;
                case 3:
                    if (DataManager.instance.upgrade_status[n] == (int)item_state.purchased)
                    {
                        a.transform.FindChild("Gomas").gameObject.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
        }

        // current_Upgrade_material picks one material from lista_upgrades_materials, indices 0 to
        // 5. It goes on Aleron, Asiento and Defensa and on every child of Gomas, even for pieces
        // left inactive. Any other value leaves the existing materials.
        switch (DataManager.instance.current_Upgrade_material)
        {
            case 0:
                a.transform.FindChild("Aleron").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[0];
                a.transform.FindChild("Asiento").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[0];
                a.transform.FindChild("Defensa").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[0];

                for (int j = 0; j < a.transform.FindChild("Gomas").childCount; j++)
                {
                    a.transform.FindChild("Gomas").GetChild(j).GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[0];
                }
                break;
            case 1:
                a.transform.FindChild("Aleron").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[1];
                a.transform.FindChild("Asiento").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[1];
                a.transform.FindChild("Defensa").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[1];

                for (int j = 0; j < a.transform.FindChild("Gomas").childCount; j++)
                {
                    a.transform.FindChild("Gomas").GetChild(j).GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[1];
                }
                break;
            case 2:
                a.transform.FindChild("Aleron").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[2];
                a.transform.FindChild("Asiento").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[2];
                a.transform.FindChild("Defensa").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[2];

                for (int j = 0; j < a.transform.FindChild("Gomas").childCount; j++)
                {
                    a.transform.FindChild("Gomas").GetChild(j).GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[2];
                }
                break;
            case 3:
                a.transform.FindChild("Aleron").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[3];
                a.transform.FindChild("Asiento").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[3];
                a.transform.FindChild("Defensa").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[3];

                for (int j = 0; j < a.transform.FindChild("Gomas").childCount; j++)
                {
                    a.transform.FindChild("Gomas").GetChild(j).GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[3];
                }
                break;
            case 4:
                a.transform.FindChild("Aleron").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[4];
                a.transform.FindChild("Asiento").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[4];
                a.transform.FindChild("Defensa").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[4];

                for (int j = 0; j < a.transform.FindChild("Gomas").childCount; j++)
                {
                    a.transform.FindChild("Gomas").GetChild(j).GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[4];
                }
                break;
            case 5:
                a.transform.FindChild("Aleron").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[5];
                a.transform.FindChild("Asiento").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[5];
                a.transform.FindChild("Defensa").GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[5];

                for (int j = 0; j < a.transform.FindChild("Gomas").childCount; j++)
                {
                    a.transform.FindChild("Gomas").GetChild(j).GetComponent<MeshRenderer>().material = DataManager.instance.lista_upgrades_materials[5];
                }
                break;
            default:
                break;
        }

        #endregion
    }

    /// <summary>
    /// Input and lane easing run only on Android, the Windows editor and the Windows player. On any
    /// other platform toTranslate is never followed.
    /// </summary>
    void LateUpdate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Android_Movement_Code();
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            PC_Movement_Code();
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            PC_Movement_Code();
        }
    }

    /*Update section*/
    /*Section*/
    #region
    
    void Update()
    {
		// The timer runs while the band-aid choice is pending or the player is not stopped, and
		// never once the player is dead.
		if(UIManager.Instance.Selected_Curita == true || PlayerManager.Instance.State != PlayerState.Stop)
		{
			if (Instance.State != PlayerState.Dead)
			{
				// Worked example: TimeToPowerOff 5 and PowerOff 2.5 give fill 0.5 and the text
				// "2", because Mathf.RoundToInt rounds halves to even. PowerOff then drops by the
				// frame time.
				if (PowerOff > 0)
				{
					UIManager.Instance.Crono.fillAmount = PowerOff / TimeToPowerOff;
                    UIManager.Instance.CronoNumber.text = Mathf.RoundToInt (PowerOff).ToString();
					PowerOff -= Time.deltaTime;
				}
				else
				{
                    // This branch runs on every frame while no power-up is active. restartState is
                    // therefore called repeatedly and keeps the state at Running, or at LastState
                    // when GoToLastState is set.
                    PowerOff = 0;
                    TimeToPowerOff = 0;
					UIManager.Instance.Crono.fillAmount = 0;
					restartState();
					// This is only reached when restartState has just restored Impulse from
					// LastState, so the impulse animation is reset again.
					if (Instance.State == PlayerState.Impulse) {
						restartImpulse();
					}
				}
			}
        }

        // These run every frame, whatever the state or timer branch: lane availability is
        // refreshed, and pending jumps and crouches are tried once grounded.
        ActivateCanMove();
        tryJump();
        tryCrouch();
    }

    #endregion
    /*End update secion*/

    /*Movement section*/
    /*Section*/

    #region

    private void PC_Movement_Code()
    {        
        // With timeScale at 0 the game is paused and only Escape is read, in the outer else.
        if (Time.timeScale > 0)
        {
            if (Instance.State != PlayerState.Dead && Instance.State != PlayerState.Stop)
            {

                #region
                // A clears the power-up timer, so the next Update takes the expiry branch and ends
                // the current power-up.
                if (Input.GetKeyDown(KeyCode.A))
                {
                    TimeToPowerOff = 0;
                    PowerOff = 0;
                }

                // The else-if chain queues at most one arrow per frame. The queue, not this
                // method, decides when the action happens.
                if(Input.GetKeyDown(KeyCode.RightArrow) ){
                    combo.keycode = KeyCode.RightArrow;
                    combo.destination = toTranslate;
                    buffer.Enqueue(combo);
                } 
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    combo.keycode = KeyCode.LeftArrow;
                    combo.destination = toTranslate;
                    buffer.Enqueue(combo);
                }
                else if (Input.GetKeyDown(KeyCode.UpArrow) )
                {
                    combo.keycode = KeyCode.UpArrow;
                    combo.destination = toTranslate;
                    buffer.Enqueue(combo);
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    // Down has no destination and drops any pending jump, so a crouch pressed
                    // after a jump cancels a jump not yet performed.
                    combo.keycode = KeyCode.DownArrow;
                    buffer.Enqueue(combo);
                    numbersJumps = 0;
                }
                #endregion

                #region Items uses
                // Keys 1 to 4 use the items in Item Container 0 to 3. Empty, passive or locked
                // items are ignored.
                if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    Items item = GameObject.Find("RaceUI/Buttons Bar/Row/Item Container 0").GetComponentInChildren<Items>();
                    if (item.gameObject.name != "EmptyItem" && item.can_use_items == true && item.pasive == false)
                    {
                        // PowerOff is set to -1 and restartState is called to end any running
                        // power-up before Set_Sate_Manager starts the new one. If the id has no
                        // case, the -1 makes the next Update reset the timer.
                        Instance.PowerOff = -1;
                        Instance.restartState();
                        Instance.Set_Sate_Manager(item.id, item.power_time);
                        DataManager.instance.race_id[item.inv_id] = (int)item_state.empty;
                        // The last four inventory_id entries mirror the race slots, so for example
                        // Count 10 and inv_id 1 clear index 7. Both records are set to -1 to mark
                        // the item as spent.
                        DataManager.instance.inventory_id[DataManager.instance.inventory_id.Count - 4 + item.inv_id] = (int)item_state.empty;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    Items item = GameObject.Find("RaceUI/Buttons Bar/Row/Item Container 1").GetComponentInChildren<Items>();
                    if (item.gameObject.name != "EmptyItem" && item.can_use_items == true && item.pasive == false)
                    {
                        Instance.PowerOff = -1;
                        Instance.restartState();
                        Instance.Set_Sate_Manager(item.id, item.power_time);
                        DataManager.instance.race_id[item.inv_id] = (int)item_state.empty;
                        DataManager.instance.inventory_id[DataManager.instance.inventory_id.Count - 4 + item.inv_id] = (int)item_state.empty;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3))
                {
                    Items item = GameObject.Find("RaceUI/Buttons Bar/Row/Item Container 2").GetComponentInChildren<Items>();
                    if (item.gameObject.name != "EmptyItem" && item.can_use_items == true && item.pasive == false)
                    {
                        Instance.PowerOff = -1;
                        Instance.restartState();
                        Instance.Set_Sate_Manager(item.id, item.power_time);
                        DataManager.instance.race_id[item.inv_id] = (int)item_state.empty;
                        DataManager.instance.inventory_id[DataManager.instance.inventory_id.Count - 4 + item.inv_id] = (int)item_state.empty;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Alpha4))
                {
                    Items item = GameObject.Find("RaceUI/Buttons Bar/Row/Item Container 3").GetComponentInChildren<Items>();
                    if (item.gameObject.name != "EmptyItem" && item.can_use_items == true && item.pasive == false)
                    {
                        Instance.PowerOff = -1;
                        Instance.restartState();
                        Instance.Set_Sate_Manager(item.id, item.power_time);
                        DataManager.instance.race_id[item.inv_id] = (int)item_state.empty;
                        DataManager.instance.inventory_id[DataManager.instance.inventory_id.Count - 4 + item.inv_id] = (int)item_state.empty;
                    }
                }
                #endregion

                // Pause is available whenever the game runs and the player is neither dead nor
                // stopped. The outer else also handles Escape while already paused.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    UIManager.Instance.Pause();
                }
            }
            else
            {
                // Starting the race needs the Stop state and no pending band-aid choice.
                // SetRunning comes first so SetStartRace starts from the Running state.
                if (Instance.State == PlayerState.Stop && Input.GetKeyDown(KeyCode.Return) && UIManager.Instance.Selected_Curita == false)
                {                   
                    StartRaceButton.SetActive(false);
                    SetRunning();
                    SetStartRace();
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UIManager.Instance.Pause();
            }
        }
        
        // Exponential easing toward the target lane with t = deltaTime * TranslateSmoot. At 60 fps
        // and 20, t is about 0.33, so moving from 0 to 12.5 reaches about 4.17 after one frame.
        // Lerp clamps t at 1 on very slow frames.
        float newPosition = Mathf.Lerp(gameObject.transform.position.x, toTranslate, Time.deltaTime * TranslateSmoot);
        gameObject.transform.position = new Vector3(newPosition, gameObject.transform.position.y, gameObject.transform.position.z);
    }

    private void Android_Movement_Code()
    {
        // Touch input is read only while the game is unpaused and the player is alive and not
        // stopped. The lane easing below still runs in every case.
        if (Time.timeScale > 0 && Instance.State != PlayerState.Dead && Instance.State != PlayerState.Stop)
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is read, so extra fingers are ignored.
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        startPos = touch.position; //lock finger position when is touch the screen
                        break;

                    case TouchPhase.Moved:
                        // The deltas are measured only while a swipe is still armed. After an
                        // action has been queued, further movement in the same touch is ignored.
                        if (directionChosen)
                        {
                            endPos = touch.position; //track finger position when is moved
                            diferencia.x = Mathf.Abs(startPos.x - endPos.x);
                            diferencia.y = Mathf.Abs(startPos.y - endPos.y);
                            directionChosen = true;
                            inMoved = true;
                        }

                        break;

                    // Ending or cancelling the touch re-arms the swipe but clears inMoved, so the
                    // lift itself queues nothing.
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        directionChosen = true;
                        inMoved = false;
                        break;
                }

                // An action is queued on the first moved frame of a swipe, not when the finger
                // lifts.
                if (directionChosen && inMoved) {

                    #region Movement from tap

                    // Example: start (100,200) and end (160,230) give differences 60 and 30, so
                    // the swipe is horizontal and to the right, queuing RightArrow. Equal
                    // differences queue nothing.
                    if (diferencia.x > diferencia.y)
                    { //preguntar si la diferencia es mayor que la otra(los vectores apesar de ser 2D son (x, y) y z = 0 por nunca moverse de posición en el eje z)
                        if (endPos.x > startPos.x)
                        { //de izquierda a derecha
                            combo.keycode = KeyCode.RightArrow;
                            combo.destination = toTranslate;
                            buffer.Enqueue(combo);
                        }
                        if (endPos.x < startPos.x)
                        { //de derecha a izquierda
                            combo.keycode = KeyCode.LeftArrow;
                            combo.destination = toTranslate;
                            buffer.Enqueue(combo);
                        }
                    }
                    if (diferencia.y > diferencia.x)
                    { //preguntar si la diferencia es mayor que la otra(los vectores apesar de ser 2D son (x, y) y z = 0 por nunca moverse de posición en el eje z)
                        if (endPos.y > startPos.y)
                        { //de abajo hacia arriba
                            combo.keycode = KeyCode.UpArrow;
                            combo.destination = toTranslate;
                            buffer.Enqueue(combo);
                        }
                        if (endPos.y < startPos.y)
                        { //de arriba hacia abajo
                            combo.keycode = KeyCode.DownArrow;
                            combo.destination = toTranslate;
                            buffer.Enqueue(combo);
                        }
                    }
                    // Disarms the swipe so one gesture queues one action at most until
                    // TouchPhase.Ended re-arms it.
                    directionChosen = false;
                }

#endregion
            }
        }

        // Same easing toward toTranslate as on PC, applied every frame whatever the state.
        float newPosition = Mathf.Lerp(gameObject.transform.position.x, toTranslate, Time.deltaTime * TranslateSmoot);
        gameObject.transform.position = new Vector3(newPosition, gameObject.transform.position.y, gameObject.transform.position.z);
    }
    #endregion
    /*End movement section*/

    /*Functions Section*/
    #region

    void OnCollisionEnter(Collision collision)
    {
        // A "Ground"-tagged collider counts only outside Stop, Casco and Curita. The else-if
        // branch accepts an object named "Ground" in any state.
        if (collision.collider.tag == "Ground" && State != PlayerState.Stop && State != PlayerState.Casco && State != PlayerState.Curita)
        {
            Instance.Grounded = true;
            AudioManager.PlaySound(AudioManager.Instance.Caer);
            // The cart rolling sound only restarts on landing once the race has started.
            if (RaceManager.Instance.StartRace == true)
            {
                AudioManager.PlaySound(AudioManager.Instance.Chivichana);
            }
        }
        else if (collision.collider.gameObject.name == "Ground")
        {
			Instance.Grounded = true;
			AudioManager.PlaySound(AudioManager.Instance.Caer);
			if (RaceManager.Instance.StartRace == true) {
				AudioManager.PlaySound(AudioManager.Instance.Chivichana);
			}
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // Leaving the ground mirrors the landing rules and pauses the rolling sound.
        if (collision.collider.tag == "Ground" && State != PlayerState.Stop && State != PlayerState.Casco && State != PlayerState.Curita)
        {
            Instance.Grounded = false;
            AudioManager.PauseSound(AudioManager.Instance.Chivichana);
        }
        else if (collision.collider.gameObject.name == "Ground")
        {
			Instance.Grounded = false;
			AudioManager.PauseSound(AudioManager.Instance.Chivichana);
        }
    }

    public void SetStop()
    {
        // Stopping also clears RaceManager's StartRace and silences the cart.
        LastState = State;
        State = PlayerState.Stop;
        RaceManager.Instance.StartRace = false;
        AudioManager.PauseSound(AudioManager.Instance.Chivichana);
    }

    public void SetRunning()
    {
        LastState = State;
        State = PlayerState.Running;
        AudioManager.PlaySound(AudioManager.Instance.Chivichana);
    }
    
    public void SetDeat()
    {
        // Dead blocks input, power-ups and restartState, so the expiring timer cannot bring the
        // player back to Running.
        LastState = State;
        State = PlayerState.Dead;
        RaceManager.Instance.StartRace = false;
    }

    /// <summary>
    /// Maps an item id to a timed state using the item's own duration. Id 3 and unknown ids do
    /// nothing.
    /// </summary>
    public void Set_Sate_Manager(int id, float time)
    {
        switch (id)
        {
            case 0:
                SetAcero(time);
                break;

            case 1:
                SetBotas(time);
                break;

            case 2:
                SetCasco(time);
                break;

            case 4:
                SetCurita(time);
                break;

            case 5:
                SetDefensa(time);
                break;

            case 6:
                SetImpulse(time);
                break;

            case 7:
                SetParacaidas(time);
                break;

            case 8:
                SetPlaneador(time);
                break;

            case 9:
                SetTobilleraRodillera(time);
                break;

            case 10:
                SetTrailer(time);
                break;

            case 11:
                SetX2(time);
                break;

            case 12:
                SetX3(time);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Same mapping with fixed durations, for example 10 s for Acero and 2.5 s for Casco. It has no
    /// case for 8, so Planeador is only reachable through the timed overload.
    /// </summary>
    public void Set_Sate_Manager(int id)
    {
        switch (id)
        {
            case 0:
                SetAcero(10);
                break;

            case 1:
                SetBotas(5);
                break;

            case 2:
                SetCasco(2.5f);
                break;

            case 4:
                SetCurita(2.5f);
                break;

            case 5:
                SetDefensa(6);
                break;

            case 6:
                SetImpulse(10);
                break;

            case 7:
                SetParacaidas(5);
                break;

            case 9:
                SetTobilleraRodillera(6f);
                break;

            case 10:
                SetTrailer(10);
                break;

            case 11:
                SetX2(5);
                break;

            case 12:
                SetX3(5);
                break;

            default:
                break;
        }
    }

    
    /// <summary>
    /// Like every power-up setter, it ignores the call when dead or stopped. It records LastState
    /// and sets both timer fields to the same value, so the UI timer starts full.
    /// </summary>
    public void SetAcero(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Acero;
			TimeToPowerOff = time;
			PowerOff = time;
		}
    }

    public void SetBotas(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Botas;
			TimeToPowerOff = time;
			PowerOff = time;
			// quitarBotas makes this same animation call when the state ends.
			AnimationManager.Instance.SetBotas();
		}
    }

    public void SetCasco(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Casco;
			// The helmet object is destroyed 0.05 s later, so it stays gone for the rest of the
			// scene.
			Destroy(Casco, 0.05f);
			TimeToPowerOff = time;
			PowerOff = time;
		}
    }

	public void SetCurita(float time)
	{
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Curita;
			TimeToPowerOff = time;
			PowerOff = time;
		}
	}

    public void SetDefensa(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Defensa;
			TimeToPowerOff = time;
			PowerOff = time;
		}
    }

    public void SetImpulse(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Impulse;
			// The impulse animation call also runs when the state ends, through restartState.
			restartImpulse();
			TimeToPowerOff = time;
			PowerOff = time;
			// The speed is only captured while the saved value is 0, so chained impulses keep the
			// speed from before the first one.
			if (SpeedBeforeImpulse == 0)
			{
				SpeedBeforeImpulse = RaceManager.Instance.WorldSpeed;
			}
		}
    }

    public void SetParacaidas(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Paracaidas;
			TimeToPowerOff = time;
			PowerOff = time;
			// QuitParacaidas repeats this animation call when the state ends.
			AnimationManager.Instance.SetParacaidas();
		}
    }

    public void SetPlaneador(float time)
    {
  		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Planeador;
			TimeToPowerOff = time;
			PowerOff = time;
		}
    }

    public void SetTobilleraRodillera(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.TobilleraRodillera;
			TimeToPowerOff = time;
			PowerOff = time;
		}
    }

    public void SetTrailer(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.Trailer;
			// The trigger is active only during Trailer, and restartState disables it on expiry.
			TrailerTrigger.SetActive(true);
			TimeToPowerOff = time;
			PowerOff = time;
			AnimationManager.Instance.Trailer();
		}
    }

    public void SetX2(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.X2;
			TimeToPowerOff = time;
			PowerOff = time;
		}
    }

    public void SetX3(float time)
    {
		if (State != PlayerState.Dead && State != PlayerState.Stop) {
			LastState = State;
			State = PlayerState.X3;
			TimeToPowerOff = time;
			PowerOff = time;
		}
    }

    public void SetSorpresa(float time)
    {

    }

    public void SetStartRace()
    {
        // The race only starts when no band-aid choice is pending. Otherwise StartRace is forced
        // to false.
        if (UIManager.Instance.Selected_Curita == false)
        {
            RaceManager.Instance.StartRace = true;
            AnimationManager.Instance.StartRace();
            AudioManager.PlaySound(AudioManager.Instance.Chivichana);
        }
        else
        {
            RaceManager.Instance.StartRace = false;
        }
    }

    #endregion
    /*End functions section*/

    public void MoveRigth_X() //Move left on x axis
    {
        // Lane rule: from x ≥ 1.2 the target becomes 0, and from inside [-1.2, 1.2] it becomes
        // -12.5. At x ≤ -1.2 the target is unchanged, though the turn animation and sound still
        // play. At exactly 1.2 both tests pass and the later one wins, giving -12.5.
        AnimationManager.Instance.TurnRigth();
        AudioManager.PlaySound(AudioManager.Instance.Doblar);
        if (gameObject.transform.position.x >= 1.2f)
            toTranslate = 0;
        if (gameObject.transform.position.x <= 1.2f && gameObject.transform.position.x >= -1.2f)
            toTranslate = -12.5f;
    }

    /// <summary>
    /// Mirror of MoveRigth_X. From x ≤ -1.2 the target becomes 0, from inside [-1.2, 1.2] it
    /// becomes 12.5, and at x ≥ 1.2 only the animation and sound happen.
    /// </summary>
    public void MoveLeft_X() //Move right on x axis
    {
        AnimationManager.Instance.TurnLeft();
        AudioManager.PlaySound(AudioManager.Instance.Doblar);
        if (gameObject.transform.position.x <= -1.2f)
            toTranslate = 0;
        if (gameObject.transform.position.x <= 1.2f && gameObject.transform.position.x >= -1.2f)
            toTranslate = 12.5f;
    }

    public void Jump()
    {
        // Jumping needs ground contact and the 0.1 s cooldown to have passed. ActivateCanJump is
        // invoked by string name, so renaming it would silently break the cooldown.
        if (Grounded && canJump)
        {
            AnimationManager.Instance.Jump();
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * Force, ForceType);
            canJump = false;
            Invoke("ActivateCanJump", 0.1f);
        }
    }

    public void Crouch()
    {
		// Only acts at a height of at least 1204. Gravity becomes 700 units downward for 0.4 s to
		// pull the cart down, and it changes Physics.gravity for every rigidbody in the scene.
		if(gameObject.transform.position.y >= 1204)
		{
            Physics.gravity = Vector3.down*700;
            Invoke("NormalizeGravity", 0.4f);
            canCrouch = true;
            tryCrouch();
        }
	}

    /*Buffer functions*/
    public void ExecuteAction()
    {
        // A lane move waits at the head of the queue while canMove is false. Jump and crouch
        // entries are always consumed.
        if (buffer.Count > 0)
        {
            switch (buffer.Peek().keycode)
            {
                case KeyCode.RightArrow:
                    if (canMove)
                    {
                        MoveRigth_X();
                        buffer.Dequeue();
                    }
                    break;

                case KeyCode.LeftArrow:
                    if (canMove)
                    {
                        MoveLeft_X();
                        buffer.Dequeue();
                    }
                    break;
                
                case KeyCode.UpArrow:
                    if (numbersJumps<1)
                    {
                        numbersJumps += 1;
                    }
                    tryJump();
                    buffer.Dequeue();
                    break;

                case KeyCode.DownArrow:
                    if(numbersCrouch==0)
                    {
                        numbersCrouch += 1;
                    }
                    Crouch();
                    buffer.Dequeue();
                    break;

                default:
                    break;
            }

            // Whenever more than one entry remains after handling, the next one is also dropped.
            // Example with canMove true: [Right, Up, Down] leaves [Up, Down], then [Down]. With
            // canMove false the blocked Right itself is dropped, leaving [Up, Down].
            if (buffer.Count > 1)
            {
                buffer.Dequeue();
            }
        }
    }

    #region Decition to Move
    /// <summary>
    /// Picks a lane or kills the player from raycasts cast 1 unit above the player, where a
    /// distance of 0 means no hit. Casco, Defensa, TobilleraRodillera and Curita protect against
    /// the kill. A kill also sets Selected_Curita.
    /// </summary>
    public void TakeDesitionToMove(PositionToDesition pos)
    {
        switch (pos)
        {
            case PositionToDesition.Center:

                // The ray toward +x is stored in distanceToLeft and the ray toward -x in
                // distanceToRight. The comparisons below depend on that pairing.
                if (Physics.Raycast(Instance.gameObject.transform.position + new Vector3(0, 1, 0), Vector3.right, out hitleft, 100, layerMask))
                {
                    distanceToLeft = hitleft.distance;
                }

                if (Physics.Raycast(Instance.gameObject.transform.position + new Vector3(0, 1, 0), Vector3.left, out hitleft, 100, layerMask))
                {
                    distanceToRight = hitleft.distance;
                }

                // Both sides blocked within 100 units kills an unprotected player. A protected
                // player falls through to the one-side rule.
                if (distanceToLeft > 0 && distanceToRight > 0 && Instance.State != PlayerState.Casco && Instance.State != PlayerState.Defensa && Instance.State != PlayerState.TobilleraRodillera && Instance.State != PlayerState.Curita)
                {
                    Instance.SetDeat();
                    UIManager.Instance.Selected_Curita = true;
                }
                else if (distanceToLeft > 0 || distanceToRight > 0)
                {
                    // The target becomes 12.5 when the +x hit is closer than the -x hit, otherwise
                    // -12.5. A missing side reads 0: a lone +x hit at 8 gives 8 < 0, which is
                    // false, so -12.5, and a lone -x hit gives +12.5.
                    if (distanceToLeft < distanceToRight)
                    {
                        Instance.toTranslate = 12.5f;
                    }
                    else
                    {
                        Instance.toTranslate = -12.5f;
                    }
                }
                else
                {
                    // With both sides clear, rays are cast along -z from each side lane for up to
                    // 70 units. A miss counts as 100, so a clear lane always beats a blocked one.
                    if (Physics.Raycast(Instance.gameObject.transform.position + new Vector3(12.5f, 1, 0), -Vector3.forward, out hitleft, 70, layerMask))
                    {
                        distanceToForwardLeft = hitleft.distance;
                    }
                    else
                    {
						distanceToForwardLeft = 100;
                    }

                    if (Physics.Raycast(Instance.gameObject.transform.position + new Vector3(-12.5f, 1, 0), -Vector3.forward, out hitleft, 70, layerMask))
                    {
                        distanceToForwardRigth = hitleft.distance;
                    }
                    else
                    {
						distanceToForwardRigth = 100;
                    }
                    // Example: a hit at 30 in the +12.5 lane against a miss in the other lane
                    // gives 30 > 100, which is false, so the target is -12.5. A tie above 0 also
                    // chooses -12.5.
                    if (distanceToForwardLeft == 0 && distanceToForwardRigth == 0)
                    {
                        Instance.toTranslate = 12.5f;
                    }
                    else if (distanceToForwardLeft > distanceToForwardRigth)
                    {
                        Instance.toTranslate = 12.5f;
                    }
                    else
                    {
                        Instance.toTranslate = -12.5f; 
                    }
                }
                

                // Cleared so the next decision cannot reuse stale hits, because 0 is the "no hit"
                // value.
                distanceToLeft = 0;
                distanceToRight = 0;
                distanceToForwardRigth = 0;
                distanceToForwardLeft = 0;
                break;

            case PositionToDesition.Left:

                if (Physics.Raycast(Instance.gameObject.transform.position + new Vector3(0, 1, 0), Vector3.left, out hitleft, 30, layerMask))
                {
                    distanceToLeft = hitleft.distance;
                }


                // From a side lane, an obstacle closer than 10 units toward -x kills an
                // unprotected player.
                if (distanceToLeft < 10 && distanceToLeft>0 && Instance.State != PlayerState.Casco && Instance.State != PlayerState.Defensa && Instance.State != PlayerState.TobilleraRodillera && Instance.State != PlayerState.Curita)
                {
                    Instance.SetDeat();
                    UIManager.Instance.Selected_Curita = true;
                }
                else if (Physics.Raycast(Instance.gameObject.transform.position + new Vector3(0, 1, 0), Vector3.left, out hitleft, 30, layerMask))
                {
                    distanceToRight = hitleft.distance;
                }

                // Returning to the centre is skipped while Selected_Curita is set, which includes
                // the moment of a kill made just above.
                if (distanceToRight >= 0 && !UIManager.Instance.Selected_Curita)
                {
                    Instance.toTranslate = 0;
                }

                distanceToLeft = 0;
                distanceToRight = 0;
                break;

            case PositionToDesition.Rigth:

                if (Physics.Raycast(Instance.gameObject.transform.position + new Vector3(0, 1, 0), Vector3.right , out hitleft, 30, layerMask))
                {
                    distanceToLeft = hitleft.distance;
                }

                // From the other side lane the kill ray points toward +x, while the follow-up ray
                // below points toward -x.
                if (distanceToLeft < 10 && distanceToLeft > 0 && Instance.State != PlayerState.Casco && Instance.State != PlayerState.Defensa && Instance.State != PlayerState.TobilleraRodillera && Instance.State != PlayerState.Curita)
                {
                    Instance.SetDeat();
                    UIManager.Instance.Selected_Curita = true;
                }
                else if (Physics.Raycast(Instance.gameObject.transform.position + new Vector3(0, 1, 0), Vector3.left, out hitleft, 30, layerMask))
                {
                    distanceToRight = hitleft.distance;
                }

                // Returning to the centre is skipped while Selected_Curita is set, which includes
                // the moment of a kill made just above.
                if (distanceToRight >= 0 && !UIManager.Instance.Selected_Curita)
                {
                    Instance.toTranslate = 0;
                }

                distanceToLeft = 0;
                distanceToRight = 0;
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// lower stays true for one second. QuitLower, invoked by name, clears it and makes the same
    /// SetLower animation call again.
    /// </summary>
    public void SetLower() {
      lower = true;
      AnimationManager.Instance.SetLower();
      Invoke("QuitLower",1.0f);
    }
    
    private void quitarBotas() {
		AnimationManager.Instance.SetBotas();
	}

    private void QuitLower() {
      AnimationManager.Instance.SetLower();
      lower = false;
    }

    /*Normalizing state functions*/
    public void NormalizeGravity()
    {
        // Restores the gravity saved in Awake, 0.4 s after Crouch boosted it.
        Physics.gravity = gravity;
    }

    public void NormalizeCrouch()
    {
        // Invoked one second after tryCrouch starts a crouch. It brings numbersCrouch back to 0
        // and allows the next crouch.
        numbersCrouch = 0;
        canCrouch = true;
    }

    public void NormalizeMass()
    {
		gameObject.GetComponent<Rigidbody>().mass = 1;       
    }

    public void restartState()
    {
        // A dead player keeps the Dead state. Otherwise the per-state effects of Trailer, Botas,
        // Paracaidas and Impulse are undone before the next state is chosen.
        if (State != PlayerState.Dead)
        {
            if (State == PlayerState.Trailer)
            {
                TrailerTrigger.SetActive(false);
                QuitTrailer();
            }
            else if (State == PlayerState.Botas)
            {
                quitarBotas();
            }
            else if (State == PlayerState.Paracaidas)
            {
                QuitParacaidas();
            }
            else if (State == PlayerState.Impulse)
            {
                restartImpulse();
            }


            // Example: Running becomes Acero with LastState Running, so on expiry either branch
            // gives Running. After chaining Acero then X2, LastState is Acero, so with
            // GoToLastState set the player returns to Acero with no timer left, and the next
            // expiry frame restores Acero again.
            if (GoToLastState)
            {
                State = LastState;
            }
            else
            { 
                State = PlayerState.Running;
            }
        }
    }

    /*Quit parachute state animation*/
    private void QuitParacaidas()
    {
		AnimationManager.Instance.SetParacaidas();       
    }

    /*Jump functions*/
    private void ActivateCanJump()
    {
        canJump = true;
    }

    /*Properties*/
    public bool Ground
    {
        get
        {
            return Grounded;
        }
        set
        {
            Grounded = value;
        }
    }

    /*Busy functions*/
    private void ActivateCanMove()
    {
		 // In Dead or Stop, canMove keeps its last value.
		 if((Instance.State != PlayerState.Dead) && (Instance.State != PlayerState.Stop))
		{
	        // Moves are allowed only near a lane: x in [9, 12.5], [-1.2, 1.2] or [-12.5, -9].
	        // Mid-transition, for example at x = 6, queued moves wait. Because the easing only
	        // approaches 12.5, the 9 threshold lets the next move start before the lane is fully
	        // reached.
	        if (gameObject.transform.position.x >= 9f && gameObject.transform.position.x <= 12.5f && Instance.State != PlayerState.Dead)
	        {
	            canMove = true;
	        }
	        else if (gameObject.transform.position.x <= 1.2f && gameObject.transform.position.x >= -1.2f && Instance.State != PlayerState.Dead)
	        {
	            canMove = true;
	        }
	        else if (gameObject.transform.position.x <= -9f && gameObject.transform.position.x >= -12.5f && Instance.State != PlayerState.Dead)
	        {
	            canMove = true;
	        }
	        else
	        {
	            canMove = false;
	        }
		}
    }

    /*Jump functions*/
    private void tryJump()
    {

        // Runs every Update and from ExecuteAction. A pending jump is kept until the cart touches
        // ground, and Jump may still refuse it during its 0.1 s cooldown while the counter is
        // spent anyway.
        if (numbersJumps > 0 && Grounded)
        {
            Jump();
            numbersJumps -= 1;
        }
    }

    private void tryCrouch()
    {
        // Starts a crouch when one is pending, none is active and the cart is grounded.
        // NormalizeCrouch ends it one second later.
        if (canCrouch && Grounded && numbersCrouch==1)
        {
            canCrouch = false;
            SetLower();
            Invoke("NormalizeCrouch", 1f);
        }
    }

    /* Clean buffer */
    public void CleanBuffer()
    {
        // Drops every queued action and pending jump. A pending crouch in numbersCrouch is left as
        // it is.
        buffer.Clear();
        numbersJumps = 0;
    }
	
	private void restartImpulse() {
		// Called both when Impulse starts and when it ends, so both ends use the same animation
		// call.
		AnimationManager.Instance.Impulso();
	}
	
	private void QuitTrailer() {
		// The same Trailer animation call as in SetTrailer, made when the Trailer state ends.
		AnimationManager.Instance.Trailer();
		TrailerTrigger.SetActive(false);
	}
}
