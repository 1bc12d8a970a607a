/*
 * Each frame, sets this object's Text to English when DataManager.instance.Language is 1 or
 * Spanish when it is 0, and leaves it alone for other values; it writes only when the text
 * differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Active_Language : MonoBehaviour {

	[TextArea(5,20)]
	public string Spanish;
	[TextArea(5,20)]
	public string English;

	void Update () {

		if(DataManager.instance.Language == (int)language_enum.English && gameObject.GetComponent<Text>().text != English){

			gameObject.GetComponent<Text>().text = English;

		}else if(DataManager.instance.Language == (int)language_enum.Spanish && gameObject.GetComponent<Text>().text != Spanish){

			gameObject.GetComponent<Text>().text = Spanish;

		}

	}//Finaliza Update

}//Finaliza Clase
