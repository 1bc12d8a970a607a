/*
 * Each frame, places an item at z 2 while its inventory count is positive, and at z 0 otherwise.
 */
using UnityEngine;

public class CItems : MonoBehaviour 
{
	public  int     ItemsID;
	public  int     CountInInventory;
	
	// Update is called once per frame
	void Update () 
	{
		if ( CountInInventory > 0 )
		{
			transform.position = new Vector3	( transform.position.x , transform.position.y , 2 );
		}
		else
		{
			transform.position = new Vector3	( transform.position.x , transform.position.y , 0 );
		}
	}
}
