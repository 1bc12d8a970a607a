/*
 * Records the hour and day of month of the first launch in PlayerPrefs. A tenth of a second after
 * start, it disables PlayButton and shows ShowLog once the current hour is more than one past the
 * stored hour, or the day differs. Example: stored hour 10 still allows play at 11 and locks at
 * 12.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class Segurity : MonoBehaviour 
{
	public int Hour;
	public int Day;
	public Button PlayButton;
	public GameObject ShowLog;

	void Start () 
	{
		if(!PlayerPrefs.HasKey("Hours"))
		{
			PlayerPrefs.SetInt("Hours",DateTime.Now.Hour);
		}
		if(!PlayerPrefs.HasKey("Day"))
		{
			PlayerPrefs.SetInt("Day",DateTime.Now.Day);
		}
		
		Hour = PlayerPrefs.GetInt("Hours");
		Day = PlayerPrefs.GetInt("Day");
		
		Invoke("Deactivate",0.1f);
	}
	
	private void Deactivate()
	{
		if(Hour+1 < DateTime.Now.Hour || Day != DateTime.Now.Day)
		{
			Debug.Log("Entro");
			if(PlayButton)
			{
				PlayButton.interactable=false;
			}
			
			if(ShowLog)
			{
                ShowLog.SetActive(true);
            }
		}
	}
}
