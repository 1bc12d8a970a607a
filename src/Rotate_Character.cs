/*
 * Turns a target object around its Y axis while the player drags over this UI element, by 10
 * degrees per drag event, opposite to the pointer's horizontal movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Rotate_Character : MonoBehaviour , IBeginDragHandler, IDragHandler {

    Vector3 pos;
    public GameObject target;


    public void OnBeginDrag (PointerEventData data)
    {
        pos = Input.mousePosition;
    }

    public void OnDrag(PointerEventData data)
    {
        if (pos.x > Input.mousePosition.x)
        {
            target.transform.rotation = Quaternion.Euler(0, target.transform.rotation.eulerAngles.y + 10, 0);
        }
        else if (pos.x < Input.mousePosition.x)
        {
            target.transform.rotation = Quaternion.Euler(0, target.transform.rotation.eulerAngles.y - 10, 0);
        }
        // Storing the position after each event makes the next step compare against the previous
        // event, not the start of the drag.
        pos = Input.mousePosition;
    }
}
