/*
 * Turns gameplay events into Animator parameters on the character and on the extra, magnet and
 * parachute animators. One-shot actions set a bool and clear it with Invoke after a delay (turns
 * 0.2 s, jump 0.5 s, helmet 1 s), while toggles flip a bool's current value on each call, so their
 * calls must come in on/off pairs. Update and LateUpdate choose a random idle from a seconds
 * counter, and Grounded is copied from PlayerManager every frame.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour {

    /// <summary>
    /// Set by the first instance; a later copy in the scene destroys its GameObject, and this
    /// object is not kept across scene loads.
    /// </summary>
    public static AnimationManager Instance;

    [HideInInspector]
    
    public Animator animator;

    [Header("Animator")]

    public Animator extraAnimator;
    public Animator imanesAnimator;
    public Animator ParacaidasAnimator;

    float IdleIndex;
    float second;
    [Header("GameObjects")]
    public GameObject ExtraChivichana;
    public GameObject ExtraCharacter;
    public GameObject ImanIzq;
    public GameObject ImanDer;
    public GameObject Paracaidas;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        // The main Animator must sit on this same GameObject.
        animator = GetComponent<Animator>();
    }

    public void StartRace()
    {
        animator.SetBool("StartRace", true);
        // Only the Animator parameter is set; the IdleIndex field is unchanged, so Update and
        // LateUpdate can still overwrite this 50.
        animator.SetFloat("IdleIndex", 50);
    }

    public void TurnLeft()
    {
        animator.SetBool("Turn Left", true);
        // ResetTurn clears both directions, so a left turn followed within 0.2 s by a right turn
        // is cut short by the first reset.
        Invoke("ResetTurn",0.2f);
    }

    public void TurnRigth()
    {
        animator.SetBool("Turn Rigth", true);
        Invoke("ResetTurn", 0.2f);

    }

    void ResetTurn()
    {
        animator.SetBool("Turn Left", false);
        animator.SetBool("Turn Rigth", false);
    }

    public void Jump()
    {
        animator.SetBool("Small Jump", true);
        Invoke("ResetJump", 0.5f);
    }

    void ResetJump()
    {
        animator.SetBool("Small Jump", false);
    }

    public void Impulso()
    {
        extraAnimator.SetBool("Impulso", !extraAnimator.GetBool("Impulso"));
        animator.SetBool("Impulso", !animator.GetBool("Impulso"));
        ExtraCharacter.SetActive(!ExtraCharacter.activeSelf);
    }

    public void RampaImpulso()
    {
        
        animator.SetBool("Rampa", !animator.GetBool("Rampa"));
        extraAnimator.SetBool("Rampa", !extraAnimator.GetBool("Rampa"));
        // OffRampa flips both bools back 0.1 s later, so each call makes a short pulse and leaves
        // the parameters as they were.
        Invoke("OffRampa", 0.1f);
    }

    void OffRampa()
    {
        animator.SetBool("Rampa", !animator.GetBool("Rampa"));
        extraAnimator.SetBool("Rampa", !extraAnimator.GetBool("Rampa"));

    }

    public void Trailer()
    {
        ExtraCharacter.SetActive(!ExtraCharacter.activeSelf);
        ExtraChivichana.SetActive(!ExtraChivichana.activeSelf);
        ImanIzq.SetActive(!ImanIzq.activeSelf);
        ImanDer.SetActive(!ImanDer.activeSelf);

        // Both animators are set from extraAnimator's value before it flips, so the magnets get
        // the same new value and stay in step.
        imanesAnimator.SetBool("Trailer", !extraAnimator.GetBool("Trailer"));
        extraAnimator.SetBool("Trailer", !extraAnimator.GetBool("Trailer"));
        
    }

    public void SetLower()
    {
        animator.SetBool("Agachado", !animator.GetBool("Agachado"));
    }

    public void SetParacaidas()
    {
        ParacaidasAnimator.SetBool("Paracaidas",!ParacaidasAnimator.GetBool("Paracaidas"));
        Paracaidas.SetActive(!Paracaidas.activeSelf);
    }

    public void SetCasco()
    {
        animator.SetBool("ChoqueCasco", true);
        Invoke("restartCasco",1);
    }

    void restartCasco()
    {
        animator.SetBool("ChoqueCasco", false);
    }

    public void SetBotas()
    {
        animator.SetBool("Bota", !animator.GetBool("Bota"));
    }


    public void SetEstremece()
    {
        animator.SetBool("Estremece", !animator.GetBool("Estremece"));
        // Flips back after 0.01 s, giving a brief pulse like RampaImpulso.
        Invoke("QuitarEstremece",0.01f);
    }
    

    void QuitarEstremece ()
    {
        animator.SetBool("Estremece", !animator.GetBool("Estremece"));
    }
    
    
    
    void Update ()
    {
        // Random.Range with int arguments returns 0 to 99. Trace: at second 4.2 the rounded 4
        // gives 4 % 4 = 0, so an idle is picked; at 6.6 LateUpdate sees 7 % 3 = 1 and resets it;
        // at 8.0 a new idle is picked. Picking 0 leaves IdleIndex 0, so another pick follows on
        // the next frame.
        if (Mathf.RoundToInt(second) % 4 == 0 && IdleIndex == 0)
        {
            IdleIndex = Random.Range(0, 100);
            animator.SetFloat("IdleIndex", IdleIndex);
        }

        // PlayerManager.Instance must exist on every frame this runs.
        animator.SetBool("Grounded", PlayerManager.Instance.Grounded);
    }
    private void LateUpdate()
    {
        
        if (Mathf.RoundToInt(second) % 3 == 1)
        {
            IdleIndex = 0;
            animator.SetFloat("IdleIndex", 0);
        }

        second += Time.deltaTime;
        // The counter wraps back to 0 once it passes 100 seconds.
        if(second > 100)
        {
            second = 0;
        }
    }
}
