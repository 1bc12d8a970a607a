/*
 * Empty marker component: other scripts find a segment's or vehicle's root object by looking for
 * it with GetComponentInParent or GetComponentInChildren.
 */
using UnityEngine;

public class Activator : MonoBehaviour 
{
	
}
