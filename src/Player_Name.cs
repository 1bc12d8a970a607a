/*
 * Keeps a greeting text in step with the player's name and language, or, on an input field, loads
 * and stores that name. One component serves both: the object named "Welcome Text" shows the
 * greeting, and any other object is treated as an InputField.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Name : MonoBehaviour {

    string texto;
	// Use this for initialization
	void Start () {
        
        if (gameObject.name == "Welcome Text")
        {
            // texto is still null here because Update has not run yet, so the greeting first
            // appears on the first Update.
            gameObject.GetComponent<Text>().text = texto;
        }
        else
        {
            gameObject.GetComponent<InputField>().text = DataManager.instance.Player_Name;
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (DataManager.instance.Language == (int)language_enum.English && texto != "Welcome, " + DataManager.instance.Player_Name)
        {
            texto = "welcome, " + DataManager.instance.Player_Name;
        }
        else if (DataManager.instance.Language == (int)language_enum.Spanish && texto != "Bienvenido, "+ DataManager.instance.Player_Name)
        {
            texto = "bienvenido, " + DataManager.instance.Player_Name;
        }

        if (gameObject.name == "Welcome Text" && gameObject.GetComponent<Text>().text != texto)
        {
           gameObject.GetComponent<Text>().text = texto;
        }
	}


    /// <summary>
    /// Reads the InputField on this object, so it only works on the input-field variant; the name
    /// is saved to disk at once.
    /// </summary>
    public void Set_Player_Name ()
    {
        DataManager.instance.Player_Name = gameObject.GetComponent<InputField> ().text;
        SaveAndLoad.instance.Save ();
    }
}
