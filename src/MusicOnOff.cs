using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and toggles the background-music setting with an On or Off sprite.
/// </summary>
public class MusicOnOff : MonoBehaviour {

	public Sprite On;
	public Sprite Off;
	private Image imagen;

	void Start() {
		// The delayed load reads GameManager's setting 0.2 s after Start; Switch then flips the
		// sprite first and the setting after it.
		imagen = GetComponent<Image>();
		Invoke("load",.2f);
	}

	void load()
	{
		if (GameManager.Instance.BackGround) {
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
		GameManager.Instance.SwitchBackGround();
	}
}
