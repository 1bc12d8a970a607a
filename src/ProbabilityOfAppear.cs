/*
 * On start, keeps the object with a chance set by Probability. Random.Range(0,100) returns 0..99
 * and the object is destroyed when the result is above Probability, so 50 keeps 51 of 100 outcomes
 * and 100 always keeps it.
 */
using UnityEngine;

public class ProbabilityOfAppear : MonoBehaviour 
{
    [Tooltip("0-100")]
    public int      Probability     =   50;
    private int     Result;
	
	// Use this for initialization
	void Start () 
	{
        Result  =   Random.Range(0,100);
        
        if ( Result > Probability )
        {
            Destroy(gameObject);
        }
    }
}
