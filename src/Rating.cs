/*
 * Fills the first nine Text fields with the rounded scores from score_list, as far as the list
 * goes.
 */
using UnityEngine;

public class Rating : MonoBehaviour 
{
	public UnityEngine.UI.Text[] rating;

	
	// Use this for initialization
	void Start () 
	{
				for (int a = 0; a < 9 && a < DataManager.instance.score_list.Count; a++) 
				{
						rating [a].text = Mathf.RoundToInt (DataManager.instance.score_list [a].score).ToString ();
				}
	}
	
	public void click()
	{
		
	}
}
