/*
 * Rotates ObjectToTest around y by the horizontal drag of the first touch times SpeedOfRotate. The
 * value is negated, so a drag to the right gives a negative turn.
 */
using UnityEngine;

public class Test : MonoBehaviour 
{
	public			GameObject	ObjectToTest;
	public			float		SpeedOfRotate;
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if (Input.touchCount > 0) 
		{
			if (Input.GetTouch (0).phase == TouchPhase.Moved) 
			{
				ObjectToTest.transform.Rotate(new Vector3(0f,Input.GetTouch (0).deltaPosition.x*SpeedOfRotate*(-1),0));
			}
		}
	}
}
