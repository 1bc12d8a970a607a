/*
 * While Spinning is true, each frame turns the target about its vertical axis by ten degrees,
 * adding for LEFT and subtracting for RIGHT.
 */
using UnityEngine;

public enum direction { LEFT, RIGHT }

public class Character_Spin : MonoBehaviour {

    public GameObject target;
    public direction Spinning_Direction;
    private bool spinning = false;
    
    void Update() {

        if (spinning)
        {
            if (Spinning_Direction == direction.LEFT)
            {
                // Rebuilding the rotation from yaw alone zeroes any X or Z tilt on the target.
                target.transform.rotation = Quaternion.Euler(0, target.transform.rotation.eulerAngles.y + 10, 0);
            }
            else
            {
                target.transform.rotation = Quaternion.Euler(0, target.transform.rotation.eulerAngles.y - 10, 0);
            }
        }
    }

    public bool Spinning
    {
        get { return spinning; }
        set { spinning = value; }
    }
}
