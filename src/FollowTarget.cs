using UnityEngine;

/// <summary>
/// Moves the camera toward the target after movement updates, keeping the offset recorded at Start
/// and leaving z unchanged. Outside a tunnel it eases x and y toward the target plus that offset.
/// Inside a tunnel it still follows x but eases y toward the fixed height 1220.
/// </summary>
public class FollowTarget : MonoBehaviour
{
	public Transform target;	// El objetivo a seguir
	
	private Vector3 offset;		// La distancia entre el objetivo y el ojo (punto de mira de cámara)
	public float FolowTime = 5f;
	
	/// <summary>
	/// Start reads target, so target must be assigned by then; the offset is measured once and
	/// never updated afterwards.
	/// </summary>
	void Start()
	{
		// Calculando un offset, dependerá de la distancia existente entre eye (ojo) y el target (objetivo)
		// en el momento del start
		offset = new Vector3( transform.position.x - target.transform.position.x, 
		                     transform.position.y - target.transform.position.y, 
		                     transform.position.z - target.transform.position.z );
	}
	
	/// <summary>
	/// Each Lerp closes a fraction of the remaining gap per frame: at FolowTime 5 and 0.02 s
	/// frames, x closes 10%, y closes 8% (factor 0.8), and y in a tunnel closes 5% (factor 0.5).
	/// </summary>
	void LateUpdate()
	{
		// La posición de la cámara es igual a la posición del target + offset
		// Si la posición del jugador es igual a la posición de la cámara, la distancia entre ambos será igual a offset.
		if(!RaceManager.Instance.Tunel)
			transform.position = new Vector3( Mathf.Lerp(transform.position.x, target.position.x  + offset.x,Time.deltaTime * FolowTime), Mathf.Lerp(transform.position.y, target.position.y  + offset.y,Time.deltaTime * (FolowTime * .8f)), transform.position.z);
		else
			transform.position = new Vector3( Mathf.Lerp(transform.position.x, target.position.x  + offset.x,Time.deltaTime * FolowTime), Mathf.Lerp(transform.position.y, 1220,Time.deltaTime * (FolowTime / 2f)), transform.position.z);
	}
}
