/*
 * Empties the selected inventory slot in DataManager and saves, and swaps a drop-target pointer
 * sprite while the dragged icon is shown. The slot's background tint is reset according to whether
 * its index falls inside the regular inventory range or past it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Organize_Delete_Inventory_Items : MonoBehaviour {

    public Sprite pointer_in;
    public Sprite pointer_out;
    Color32 inventory_item_normal = new Color32(255, 255, 255, 255);
    Color32 inventory_race_item_normal = new Color32(240, 205, 150, 255);

	public void Delete_Inventory_Item () {
        if (DataManager.instance.Selected_Inventory_Item != null)
        {
            // Indices 0 to Inventory_Length - 1 get the regular white tint; any higher index gets
            // the race-slot tint.
            if (DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
            {
                DataManager.instance.Selected_Inventory_Item.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
            }
            else
            {
                DataManager.instance.Selected_Inventory_Item.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
            }
            // -1 and 0 are the same empty values InfoToSave.init uses, so the slot reads as never
            // filled.
            DataManager.instance.inventory_id[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id] = (int)item_state.empty;
            DataManager.instance.inventory_id_cant[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id] = 0;
            SaveAndLoad.instance.Save();
        }
    }

    public void In ()
    {
        // The pointer changes only while the first Image under "Dragged Icon" is enabled; Out
        // always restores it.
        if(GameObject.Find("Dragged Icon").GetComponentsInChildren<Image>()[0].enabled)
        {
            GetComponent<Image>().sprite = pointer_in;
        }
    }

    public void Out()
    {
        GetComponent<Image>().sprite = pointer_out;
    }

}
