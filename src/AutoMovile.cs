/*
 * Gives all of a vehicle's renderers one shared random material. On odd Fps frames, while the
 * player is moving and the game is not paused, it rotates the nearest Activator ancestor around x
 * by Move/100 per 60 fps frame.
 */
using UnityEngine;

public class AutoMovile : MonoBehaviour 
{
    public   Material[]      VehiclesMaterials;
    public   MeshRenderer[]  Tarjet;
    public   float           Move;    
    private  int             TextureIndex;
	
	// Use this for initialization
	void Start () 
	{
        // Random.Range with int arguments excludes the upper bound, so the index always fits the
        // array.
        TextureIndex = Random.Range ( 0 , VehiclesMaterials.Length );
		
		for (int a = 0 ; a < Tarjet.Length ; a ++ )
        {
            Tarjet[a].material = VehiclesMaterials [ TextureIndex ];
        }
    }
	
	// Update is called once per frame
	void Update () 
	{
        // Only odd Fps frames rotate, so rotation happens on half of all frames. Time.deltaTime*60
        // equals 1 at 60 fps, which scales the step to the frame time.
        if ( RaceManager.Instance.Fps % 2 == 1 && PlayerManager.Instance.State !=   PlayerState.Dead && PlayerManager.Instance.State   !=   PlayerState.Stop && PlayerManager.Instance.State != PlayerState.Casco && Time.timeScale > 0)
        {
						GetComponentInParent<Activator>().gameObject.transform.Rotate( (Move / 100) * (Time.deltaTime*60) , 0 , 0 );
        }
	}
        
    public  void    ChangeColor()
    {
        // This index is drawn from 0..15 regardless of the array's length, so VehiclesMaterials
        // must hold at least 16 materials.
        TextureIndex = Random.Range ( 0 , 16 );
        
        for (int a = 0 ; a < Tarjet.Length ; a ++ )
        {
            Tarjet[a].material = VehiclesMaterials [ TextureIndex ];
        }
    }
}
