/*
 * Counts frames in one-second windows and writes the count, a delta-time value, the current
 * quality level and the stored quality level into the Text on this object. It passes each count to
 * RaceManager for quality tuning and sets RaceManager.time2active. At start it applies the stored
 * quality, or level 2 when none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour 
{
	public  					Text            		FpsText;
	
	private  					float           		time;
	private  					int            			Frame;
	private  					int                 	aux;
	
	void Awake ()
	{
		FpsText					=	GetComponent<Text>();
	}
	void Start()
	{
		if (DataManager.instance.Quality >= 0) 
		{
			QualitySettings.SetQualityLevel (DataManager.instance.Quality);
		} 
		else 
		{
			QualitySettings.SetQualityLevel (2);
		}
	}
	void Update ()
	{
		// The frame that closes a window is not counted, and time restarts at 0, so any overshoot
		// past one second is dropped.
		if ( time >= 1 )
		{
			printFPS(Frame);
			time	    =	0;
			Frame	    =	0;
			if (RaceManager.Instance)
			{
				RaceManager.Instance.time2active	=	true;
			}
		}
		else
		{
			time	   +=   Time.deltaTime;
			Frame       +=  1;
		}
	}
	
	
	private void printFPS(int fps)
	{
		FpsText.text	=	fps+","+(Time.deltaTime*60.36f)+", "+QualitySettings.GetQualityLevel()+"("+DataManager.instance.Quality+")";
		if (RaceManager.Instance)
		{
			RaceManager.Instance.setFrameRate(fps);
		}
	}
}
