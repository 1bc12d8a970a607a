using UnityEngine;

/// <summary>
/// Plays the intro logos: sets each Animator's activate flag, clears it after timeDuration seconds,
/// then loads the Main UI scene one second later.
/// </summary>
public class logos : MonoBehaviour {

	public Animator[] Logos;
	public float timeDuration;

	// Use this for initialization
	void Start () {
		foreach(Animator logo in Logos)
		{
			logo.SetBool("activate",true);
		}
		Invoke("Terminar",timeDuration);
	}
	
	void Terminar()
	{
		foreach(Animator logo in Logos)
		{
			logo.SetBool("activate",false);
		}
		Invoke("LoadScene",1f);
	}

	void LoadScene()
	{
		Application.LoadLevelAsync("Main UI");
	}
}
