using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and toggles the sound-effects setting with an On or Off sprite.
/// </summary>
public class SFXOnOff : MonoBehaviour {

	public Sprite On;
	public Sprite Off;
	private Image imagen;
	
	void Start() {
		// The delayed load reads GameManager's SFX flag 0.2 s after Start; Switch then flips the
		// sprite first and the flag after it.
		imagen = GetComponent<Image>();
		Invoke("load",.2f);
	}
	
	void load()
	{
		if (GameManager.Instance.SFX) {
			imagen.sprite = On;
		} else {
			imagen.sprite = Off;
		}
	}

	public void Switch()
	{
		if(imagen.sprite == On)
		{
			imagen.sprite = Off;
		}
		else
		{
			imagen.sprite = On;
		}
		GameManager.Instance.SwitchSFX();
	}
}
