/*
 * Shows the arrow image only when DataManager.FirstTime is set. The check runs 0.01 seconds after
 * Start rather than inside Start.
 */
using UnityEngine;

public class flecha : MonoBehaviour 
{
	 void Start ()
	{
		Invoke("PonerFlecha",0.01f);
	}
	
	void PonerFlecha()
	{
		if(DataManager.instance.FirstTime)
		{
			gameObject.GetComponent<UnityEngine.UI.Image>().enabled=true;
		}
		else
		{
			gameObject.GetComponent<UnityEngine.UI.Image>().enabled=false;
		}
	}
}
