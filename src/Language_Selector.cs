/*
 * Switches the saved language between 0 and 1 on each click, swaps the button sprite to match and
 * saves at once. At start, language 0 shows Esp and any other value shows Eng.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language_Selector : MonoBehaviour {

    public Sprite Esp;
    public Sprite Eng;
	// Use this for initialization
	void Start () {

        if (DataManager.instance.Language == (int)language_enum.Spanish)
        {
            gameObject.GetComponent<Image>().sprite = Esp;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = Eng;
        }

    }

	public void Clicked ()
    {
        // Any value other than 1, including 0 or an unexpected number, switches to 1.
        if (DataManager.instance.Language == (int)language_enum.English)
        {
            gameObject.GetComponent<Image>().sprite = Esp;
            DataManager.instance.Language = (int)language_enum.Spanish;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = Eng;
            DataManager.instance.Language = (int)language_enum.English;
        }

        SaveAndLoad.instance.Save();

    }
}
