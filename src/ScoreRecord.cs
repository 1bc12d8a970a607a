/*
 * Shows a new-record message with the rounded current score, in Spanish when Language is 0 and in
 * English otherwise, only when the current score beats score_list[0]. Otherwise, and while the list
 * is empty, the text is left empty.
 */
using UnityEngine;

public class ScoreRecord : MonoBehaviour 
{
	public	UnityEngine.UI.Text Texto;

	// Use this for initialization
	void Start () 
	{
		if (DataManager.instance.score_list.Count != 0 && DataManager.instance.current_score > DataManager.instance.score_list[0].score) 
		{
			if(DataManager.instance.Language == (int)language_enum.Spanish)
			{
				Texto.text="Nuevo Record\n"+Mathf.RoundToInt(DataManager.instance.current_score);
			}
			else
			{
				Texto.text="New Record\n"+Mathf.RoundToInt(DataManager.instance.current_score);
			}
		}
		else
		{
			Texto.text=string.Empty;
		}
	}
}
