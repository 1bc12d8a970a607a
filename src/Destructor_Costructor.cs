/*
 * A trigger volume. As a Destructor, it destroys the Activator root of anything that leaves it,
 * unless that object is tagged "NoDestruir". As a Constructor, it activates the first Activator,
 * active or not, under the first entering object that has one, and it does this only once in its
 * lifetime because canCreate latches.
 */
using UnityEngine;

public class Destructor_Costructor : MonoBehaviour 
{
	public			TypeConst	Type;
	
	private			bool		canCreate	=	true;
	
	private void OnTriggerExit(Collider other)
	{
		if(other.tag!="NoDestruir")
		{
			if(Type == TypeConst.Destructor && other.gameObject.GetComponentInParent<Activator>() != null)
	        {
	            Destroy(other.gameObject.GetComponentInParent<Activator>().gameObject);
	        }
		}
	}
    
    private void OnTriggerEnter(Collider other)
    {
		if(Type == TypeConst.Constructor && canCreate)
        {
			Activator activator = other.gameObject.GetComponentInChildren<Activator>(true);
			if(activator != null)
			{
				activator.gameObject.SetActive(true);
				canCreate = false;
			}
        }
    }
}
