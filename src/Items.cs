/*
 * Drives one item slot whose behaviour is picked by typeitem: bag and race-row slots in the menu,
 * store and upgrade buttons, and the in-race power slots. Each frame Update compares the slot's
 * GameObject with DataManager's arrays. On a mismatch it instantiates the right prefab into the
 * same parent and destroys itself, so the arrays decide what every slot shows. Inventory clicks,
 * double-clicks and drags edit inventory_id, inventory_id_cant and race_id rather than moving
 * GameObjects, then call SaveAndLoad.instance.Save, and the next Update rebuilds the affected
 * slots. An entry of -1 means empty, and the last four inventory_id entries hold the race row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Selects the branch taken in Update, Clicked and the drag handlers. race is the in-race power
/// bar; inventory covers both the bag and the race row shown in the menu, told apart by inv_id.
/// </summary>
public enum typeItem
{
    inventory,
    store,
    upgrade,
    race
}

/// <summary>
/// One instance per slot. The drag handlers are called by the UI EventSystem, and only inventory
/// slots holding an item show a dragged icon or change data through them.
/// </summary>
public class Items : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public typeItem typeitem;			//Store in which type will be alocated the item
    public int id;						//Item id selected to load a prefab
    /// <summary>
    /// Bag slots use 0 to Inventory_Length - 1; larger values are race-row slots, mapped to
    /// race_slots_status by inv_id - inventory_id.Count + 4. Race-type slots use 0 to 3 directly as
    /// the index into race_id and race_slots_status.
    /// </summary>
    public int inv_id;					//Item position on the inventory or race slots
    public int value;					//Item value on the store
    public float power_time;			//Item power time
    /// <summary>
    /// Passive race items are never fired by Clicked, and AddItemToRace tints their slot
    /// background.
    /// </summary>
    public bool pasive;					//True -> Pasive States False -> Power States
    /// <summary>
    /// Background tint for a bag slot at rest. The tints are written to
    /// GetComponentsInParent&lt;Image&gt;()[1], the slot behind the item, because index 0 is the
    /// item's own Image.
    /// </summary>
    Color32 inventory_item_normal				    = new Color32(255, 255, 255, 255);
    /// <summary>
    /// Tint for the selected slot and for the slot under the pointer while dragging.
    /// </summary>
    Color32 inventory_item_dragged_and_selected		= new Color32(155, 205, 240, 255);
    /// <summary>
    /// Resting tint for race-row slots in the menu, restored in place of the bag tint when inv_id
    /// is past Inventory_Length - 1.
    /// </summary>
    Color32 inventory_race_item_normal				= new Color32(240, 205, 150, 255);
    /// <summary>
    /// Shared on-screen icon found by name in OnBeginDrag. The get_back animation and
    /// Disable_Dragged_Icon use it afterwards, so both assume a drag has begun on this instance.
    /// </summary>
    GameObject draggedicon;
    /// <summary>
    /// Slot currently highlighted as the drop target in OnDrag, kept so its tint can be put back
    /// when the pointer moves on or the drag ends.
    /// </summary>
    GameObject pointedItem;
    /// <summary>
    /// Position of the dragged slot when the drag started; the get_back animation heads back toward
    /// it.
    /// </summary>
    Vector3 mouse_ini_pos;
    /// <summary>
    /// Set when a drop is refused; Update then slides the icon back and clears the flag when it
    /// arrives.
    /// </summary>
    bool get_back;
    /// <summary>
    /// Turned off each frame while PlayerManager reports PowerOff above zero, which stops Clicked
    /// from firing powers.
    /// </summary>
    [HideInInspector]public bool can_use_items = true;
    /// <summary>
    /// Double-click state. The first click sets click_count to 1 and opens a 0.5 s window in
    /// time_next_click, which Update counts down before resetting both to zero.
    /// </summary>
    private int click_count;
    private float time_next_click;
    // Use this for initialization
    void Start()
    {
        // Runs one sync pass straight away so the slot builds its prefab and labels during Start.
        // It also counts the click timer down once more than usual.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        //Double click handle
        if(time_next_click > 0)
        {
            // Example: a click sets 0.5. At 60 fps it reaches zero after about 30 frames, and the
            // else branch then clears click_count, so a later click is treated as a move, not a
            // double-click.
            time_next_click -= Time.deltaTime;
        }
        else
        {
            time_next_click = 0;
            click_count = 0;
        }

        //If I'm a inventory itens (Reserved slots)
        if (typeitem == typeItem.inventory)
        {
            // Bag and race-row slots carry no price.
            value = 0;
            //If the slot has an item and the prefab is still the empty item
            if (DataManager.instance.inventory_id[inv_id] != (int)item_state.empty && this.gameObject.name == "EmptyItem")
            {
                // Instantiate names copies with a (Clone) suffix, so only the empty prefab renamed
                // in the Delete methods matches EmptyItem. An empty-looking slot whose entry is
                // set is replaced here by the real item.
                AddItemToInventory(inv_id, transform.parent);
            }
            //If the inventory_id is -1 and the prefab is a item, delete the item of the inventory
            else if (DataManager.instance.inventory_id[inv_id] == (int)item_state.empty && this.gameObject.name != "EmptyItem")
            {
                // The slot shows an item but its entry was cleared, e.g. by the delete drop, a
                // move or a fired power, so it turns back into the empty prefab.
                DeleteItemFromInventory(inv_id);
            }
            //If the inventory_id and the id of the prefab are diferent, delete the item of the inventory
            else if (DataManager.instance.inventory_id[inv_id] != (int)item_state.empty && this.gameObject.name != "EmptyItem" && DataManager.instance.inventory_id[inv_id] != id)
            {
                // A different item now sits in this entry, e.g. after a swap. The slot first
                // becomes empty, and on the next frame the new empty object builds the new item
                // through the first branch.
                DeleteItemFromInventory(inv_id);
            }
            else if (DataManager.instance.inventory_id[inv_id] != (int)item_state.empty && this.gameObject.name != "EmptyItem" && DataManager.instance.inventory_id[inv_id] == id)
            {
                //If it is an inventory slot, show the amount
                if (inv_id <= DataManager.instance.Inventory_Length - 1)
                {
                    // Rewrites the count only when it differs from inventory_id_cant. The label
                    // must hold digits here, since int.Parse throws on other text.
                    if (this.gameObject.transform.FindChild("Text").GetComponent<Text>().text != String.Empty)
                    {
                        int text = int.Parse(this.gameObject.transform.FindChild("Text").GetComponent<Text>().text);
                        if (text != DataManager.instance.inventory_id_cant[inv_id])
                        {
                            this.gameObject.transform.FindChild("Text").GetComponent<Text>().text = DataManager.instance.inventory_id_cant[inv_id].ToString();
                        }
                    }
                    else
                    {
                        // An empty label gets the count on the first sync.
                        this.gameObject.transform.FindChild("Text").GetComponent<Text>().text = DataManager.instance.inventory_id_cant[inv_id].ToString();
                    }
                }
                //If it is a race slot, hide the amount
                else
                {
                    // Race-row copies show no stack count.
                    this.gameObject.transform.FindChild("Text").GetComponent<Text>().text = String.Empty;
                }
            }

            //Verify if the slot is open and enables it
            if (inv_id > DataManager.instance.Inventory_Length - 1)
            {
                // Maps the last four entries to race slots 0 to 3; e.g. with inventory_id.Count
                // 12, inv_id 10 gives 10 - 12 + 4 = 2. Nothing in this code sets interactable back
                // to false, so a slot stays enabled once unlocked.
                if (DataManager.instance.race_slots_status[inv_id - DataManager.instance.inventory_id.Count + 4])
                {
                    GetComponent<Button>().interactable = true;
                }

                //Verify if the item is diferent of -1 (that is the same as empty, the items when instanciated return in the array the emptyitem number = 14 in the order), and atualize.
                DataManager.instance.UpdateRaceList(inv_id - DataManager.instance.inventory_id.Count + 4);
            }

            // Each frame moves the icon a share of Time.deltaTime * 20 of the remaining distance,
            // on whole-pixel positions, toward the start point shifted 20 px left and 20 px up.
            if (get_back)
            {
                //Animation getting back in the point who start to dragg
                float x = 0, y = 0;
                float curX = Mathf.RoundToInt(this.draggedicon.GetComponent<RectTransform>().position.x);
                float curY = Mathf.RoundToInt(this.draggedicon.GetComponent<RectTransform>().position.y);
                float mouseIniPosX = Mathf.RoundToInt(mouse_ini_pos.x) - 20;
                float mouseIniPosY = Mathf.RoundToInt(mouse_ini_pos.y) + 20;

                x = Mathf.Lerp(curX, mouseIniPosX, Time.deltaTime * 20);
                y = Mathf.Lerp(curY, mouseIniPosY, Time.deltaTime * 20);

                this.draggedicon.GetComponent<RectTransform>().position = new Vector3(x, y, 0);

                // Stops when a step no longer changes the rounded position. Example at 60 fps,
                // factor about 0.33: from x 100 toward 80 the step gives 93.3, so it goes on; from
                // 81 it gives 80.67, which rounds back to 81, so the icon is hidden and get_back
                // cleared.
                if (curX == Mathf.RoundToInt(x) && curY == Mathf.RoundToInt(y))
                {
                    Disable_Dragged_Icon();
                    get_back = false;
                }
            }

        }
        //If I'm a Store Item
        else if (typeitem == typeItem.store)
        {
            //Activate Item
            if (DataManager.instance.store_items_status[id])
            {
                // Unlocks the button once the store entry is enabled. The Description display
                // below follows interactable, so a disabled item shows its price with the locked
                // flag.
                GetComponent<Button>().interactable = true;
            }

            //Show item unlocked in store
            if (GetComponent<Button>().interactable)
            {
                this.gameObject.GetComponent<Description>().Show_Item_UnLock();
                this.gameObject.GetComponent<Description>().Show_Price(value, false);
            }
            else
            {
                this.gameObject.GetComponent<Description>().Show_Item_Lock();
                this.gameObject.GetComponent<Description>().Show_Price(value, true);
            }
        }
        //If I'm a Store Upgrade Item
        else if (typeitem == typeItem.upgrade)
        {
            //Activate Item
            if (DataManager.instance.upgrade_status[id] != (int)item_state.locked)
            {
                // upgrade_status holds 0 for locked and 1 for unlocked but not bought; any other
                // non-zero value is shown as purchased, and Clicked treats 2 as owned.
                GetComponent<Button>().interactable = true;

                //Show item unlocked in store
                if (DataManager.instance.upgrade_status[id] == (int)item_state.unlocked)
                {
                    this.gameObject.GetComponent<Description>().Show_Item_UnLock();
                    this.gameObject.GetComponent<Description>().Show_Price(value, false);
                }
                else
                {
                    this.gameObject.GetComponent<Description>().Purchased();
                }
            }
            else
            {
                this.gameObject.GetComponent<Description>().Show_Item_Lock();
                this.gameObject.GetComponent<Description>().Show_Price(value, true);
            }
        }
        //If I'm a race Item (Race slot)
        else if (typeitem == typeItem.race)
        {
            //Activate Item Slot
            if (DataManager.instance.race_slots_status[inv_id])
            {
                // race_slots_status gates the whole rebuild, so a locked race slot keeps its
                // current prefab whatever race_id holds.
                GetComponent<Button>().interactable = true;

                //If the race_id is diferent of - 1 and the prefab is the emptyitem, it'll fill with the item in the list.
                if (DataManager.instance.race_id[inv_id] != (int)item_state.empty && this.gameObject.name == "EmptyItem")
                {
                    // Same rebuild pattern as the bag: an empty prefab with a set entry gets the
                    // item, and a cleared or mismatched entry goes back to the empty prefab first.
                    AddItemToRace(transform.parent);
                }
                //If the race_id is -1 and the prefab is a item, delete the item of the race
                else if (DataManager.instance.race_id[inv_id] == (int)item_state.empty && this.gameObject.name != "EmptyItem")
                {
                    DeleteItemFromRace();
                }
                //If the race_id and the id of the prefab are diferent, delete the item of the race
                else if (DataManager.instance.race_id[inv_id] != (int)item_state.empty && this.gameObject.name != "EmptyItem" && DataManager.instance.race_id[inv_id] != id)
                {
                    DeleteItemFromRace();
                }
                else if (this.gameObject.name == "EmptyItem")
                {
                    // An empty unlocked slot resets the background tint that AddItemToRace sets
                    // for passive items.
                    transform.parent.GetComponent<Image>().color = inventory_item_normal;
                }

            }
            //Disable Items
            if(PlayerManager.Instance.PowerOff > 0)
            {
                // Dims the slot to alpha 100 while powers are off and restores 255 afterwards,
                // keeping the colour channels. This runs for locked slots too.
                Color32 color = GetComponent<Button>().image.color;
                GetComponent<Button>().image.color = new Color32(color.r, color.g, color.b, 100);
                can_use_items = false;
            }
            else
            {
                Color32 color = GetComponent<Button>().image.color;
                GetComponent<Button>().image.color = new Color32(color.r, color.g, color.b, 255);
                can_use_items = true;
            }

        }
    }

    //**Functions Call Buttons**
    public void Clicked()
    {
        //If I'm a store item
        if (typeitem == typeItem.store)
        {
            //Play Sound
            if (GameManager.Instance.SFX)
            {
                // Stop before Play restarts the purchase sound when clicks come quickly.
                GameManager.Instance.AudioCompra.Stop();
                GameManager.Instance.AudioCompra.Play();
            }

            //Add iventory and shows dialogs
            int ret = DataManager.instance.addInventoryItem(this);
            // addInventoryItem result: 1 means bought and is saved here; 0 opens the Money
            // message, -1 the Inventory one and -2 the Full Race Slots one. Any other value does
            // nothing.
            if (ret == 1)
            {
                SaveAndLoad.instance.Save();
            }
            else if (ret == 0)
            {
                // Each message is a child of the Informations Dialogs object, shown by enabling
                // the parent's Image and activating the child.
                GameObject.Find("Informations Dialogs").GetComponent<Image>().enabled = true;
                GameObject.Find("Informations Dialogs").transform.FindChild("Money").gameObject.SetActive(true);
            }
            else if (ret == -1)
            {
                GameObject.Find("Informations Dialogs").GetComponent<Image>().enabled = true;
                GameObject.Find("Informations Dialogs").transform.FindChild("Inventory").gameObject.SetActive(true);
            }
            else if (ret == -2)
            {
                GameObject.Find("Informations Dialogs").GetComponent<Image>().enabled = true;
                GameObject.Find("Informations Dialogs").transform.FindChild("Full Race Slots").gameObject.SetActive(true);
            }
        }
        //If I'm a item inventory
        else if (typeitem == typeItem.inventory)
        {
            // First click: remember this slot as the selection and tint it. A click on an empty
            // slot with nothing selected is ignored.
            if (DataManager.instance.Selected_Inventory_Item == null)
            {
                if (gameObject.name != "EmptyItem")
                {
                    // Opens the 0.5 s double-click window for this slot.
                    if(click_count == 0)
                    {
                        click_count++;
                        time_next_click = 0.5f;
                    }
                    DataManager.instance.Selected_Inventory_Item = this.gameObject;
                    gameObject.GetComponentsInParent<Image>()[1].color = inventory_item_dragged_and_selected;
                }
            }
            else
            {
                // click_count belongs to each slot, so it is set here only on a slot clicked
                // within the last 0.5 s; a double click is the selected slot clicked twice.
                if (click_count > 0 && DataManager.instance.Selected_Inventory_Item == gameObject)
                {
                    time_next_click = 0f;
                    click_count = 0;
                    Double_Click();

                }
                else
                {
                    // The selection is in the bag: restore its tint, then swap with a bag target
                    // or copy into a race-row target.
                    if (DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
                    {
                        DataManager.instance.Selected_Inventory_Item.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
                        if (inv_id <= DataManager.instance.Inventory_Length - 1)
                        {
                            // Swaps id and stack count together so each count stays with its item.
                            int temp = DataManager.instance.inventory_id[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id];
                            int temp_cant = DataManager.instance.inventory_id_cant[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id];
                            DataManager.instance.inventory_id[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id] = DataManager.instance.inventory_id[inv_id];
                            DataManager.instance.inventory_id[inv_id] = temp;
                            DataManager.instance.inventory_id_cant[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id] = DataManager.instance.inventory_id_cant[inv_id];
                            DataManager.instance.inventory_id_cant[inv_id] = temp_cant;
                        }
                        else
                        {
                            // Move_Items_On_Inventory takes the race-row Items first and a bag
                            // index second, with true for bag to race row, as in every call in
                            // this file. The move is skipped when Verify_Race_List returns true
                            // for the id.
                            if (!DataManager.instance.Verify_Race_List(DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().id))
                            {
                                DataManager.instance.Move_Items_On_Inventory(this, DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id, true);
                            }
                        }

                        // The selection is cleared whether or not anything moved.
                        DataManager.instance.Selected_Inventory_Item = null;
                    }
                    else
                    {

                        // The selection is in the race row: restore its race tint. A bag target
                        // takes it back, and another race-row slot swaps with it.
                        DataManager.instance.Selected_Inventory_Item.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
                        if (inv_id <= DataManager.instance.Inventory_Length - 1)
                        {
                            if (!DataManager.instance.Verify_Race_List(this.id))
                            {
                                // false moves the race-row item back to the bag slot at inv_id.
                                DataManager.instance.Move_Items_On_Inventory(DataManager.instance.Selected_Inventory_Item.GetComponent<Items>(), inv_id, false);
                            }
                            else
                            {
                                // The same item already sits in this bag slot: clear the race-row
                                // entry and add one to the bag stack, e.g. 3 becomes 4.
                                if (this.id == DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().id)
                                {
                                    DataManager.instance.inventory_id[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id] = (int)item_state.empty;
                                    DataManager.instance.inventory_id_cant[inv_id]++;
                                }
                            }
                        }
                        else
                        {
                            // Race-row entries swap ids only; inventory_id_cant is left as it is
                            // for them.
                            int temp = DataManager.instance.inventory_id[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id];
                            DataManager.instance.inventory_id[DataManager.instance.Selected_Inventory_Item.GetComponent<Items>().inv_id] = DataManager.instance.inventory_id[inv_id];
                            DataManager.instance.inventory_id[inv_id] = temp;
                        }

                        DataManager.instance.Selected_Inventory_Item = null;
                    }
                    // Saves after every move attempt, even when no entry changed; the slots
                    // rebuild on their next Update.
                    SaveAndLoad.instance.Save();
                }

            }
        }
        //If I'm a upgrade Item
        else if (typeitem == typeItem.upgrade)
        {
            //If the item is unlocked
            if (DataManager.instance.upgrade_status[id] == (int)item_state.unlocked)
            {
                // When Purchase_Upgrade returns false, the Money message is shown.
                if (DataManager.instance.Purchase_Upgrade(this))
                {
                    SaveAndLoad.instance.Save();
                }
                else
                {
                    GameObject.Find("Informations Dialogs").GetComponent<Image>().enabled = true;
                    GameObject.Find("Informations Dialogs").transform.FindChild("Money").gameObject.SetActive(true);
                }
            }
            //I have this item
            else if(DataManager.instance.upgrade_status[id] == (int)item_state.purchased)
            {
                //Its a passive item, inform me was doing a accident
                if (id < 4)
                {
                    // Owned upgrades with id below 4 only get the Already_Have message. Higher ids
                    // open Activate_Upgrade and store their inv_id in current_Upgrade_material.
                    GameObject.Find("Informations Dialogs").GetComponent<Image>().enabled = true;
                    GameObject.Find("Informations Dialogs").transform.FindChild("Already_Have").gameObject.SetActive(true);
                }
                //Its a activable item, little dialog activation
                else
                {
                    GameObject.Find("Informations Dialogs").GetComponent<Image>().enabled = true;
                    GameObject.Find("Informations Dialogs").transform.FindChild("Activate_Upgrade").gameObject.SetActive(true);
                    DataManager.instance.current_Upgrade_material = inv_id;
                }
            }
        }
        //If I'm a race item
        else if (typeitem == typeItem.race)
        {
            // Powers fire only while the player is neither Dead nor Stop and the slot holds an
            // item.
            if(PlayerManager.Instance.State != PlayerState.Dead && PlayerManager.Instance.State != PlayerState.Stop && this.gameObject.name != "EmptyItem")
            {
                if(!pasive && can_use_items)
                {
                    // Starts the power with this item's id and power_time, then clears race_id and
                    // the matching inventory_id entry (race slot 2 with Count 12 is entry 10), so
                    // the next Update swaps in the empty prefab.
                    PlayerManager.Instance.Set_Sate_Manager(id, power_time);
                    DataManager.instance.race_id[inv_id] = (int)item_state.empty;
                    DataManager.instance.inventory_id[DataManager.instance.inventory_id.Count - 4 + inv_id] = (int)item_state.empty;
                }
            }
        }
    }

    //Funcions
    public void AddItemToInventory(int inv_id, Transform parent)
    {
        // Builds the prefab for the stored id into the given parent and destroys this slot object.
        // Destroy takes effect at the end of the frame, so the calling Update still finishes. The
        // inv_id parameter hides the field, and the calls here pass the field.
        GameObject item = (GameObject)Instantiate(DataManager.instance.lista_items[DataManager.instance.inventory_id[inv_id]]);
        item.transform.SetParent(parent, false);
        // Set before the copy's first Start and Update run, which read typeitem and inv_id to
        // sync.
        item.GetComponent<Items>().typeitem = typeItem.inventory;
        item.GetComponent<Items>().inv_id = inv_id;
        // Each rebuild saves, so a change that only Update notices is still written out.
        SaveAndLoad.instance.Save();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Replaces an item slot with the empty prefab at lista_items[14], under the same parent.
    /// </summary>
    public void DeleteItemFromInventory(int inv_id)
    {
        GameObject item = (GameObject)Instantiate(DataManager.instance.lista_items[14]);
        item.transform.SetParent(this.transform.parent, false);
        // Update's rebuild checks compare against this exact name; a (Clone) name would make the
        // empty prefab look like an item.
        item.gameObject.name = "EmptyItem";
        item.GetComponent<Items>().typeitem = typeItem.inventory;
        item.GetComponent<Items>().inv_id = inv_id;
        SaveAndLoad.instance.Save();
        Destroy(this.gameObject);
    }

    public void AddItemToRace(Transform parent)
    {
        // Reads race_id at this slot's inv_id, not inventory_id.
        GameObject item = (GameObject)Instantiate(DataManager.instance.lista_items[DataManager.instance.race_id[inv_id]]);
        item.transform.SetParent(parent, false);
        item.GetComponent<Items>().typeitem = typeItem.race;
        item.GetComponent<Items>().inv_id = inv_id;
        // Passive items tint the slot background with the selection colour; Update resets it once
        // the slot is empty again.
        if (item.GetComponent<Items>().pasive)
        {
            this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_item_dragged_and_selected;
            this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(78, 236, 4, 55);
        }
        SaveAndLoad.instance.Save();
        Destroy(this.gameObject);
    }

    public void DeleteItemFromRace()
    {
        // Race-side counterpart of DeleteItemFromInventory, keeping typeitem race and the same
        // inv_id.
        GameObject item = (GameObject)Instantiate(DataManager.instance.lista_items[14]);
        item.transform.SetParent(this.transform.parent, false);
        item.gameObject.name = "EmptyItem";
        item.GetComponent<Items>().typeitem = typeItem.race;
        item.GetComponent<Items>().inv_id = inv_id;
        SaveAndLoad.instance.Save();
        Destroy(this.gameObject);
    }

    //Drag itens
    public void OnBeginDrag(PointerEventData data)
    {
        // Race slots never drag. Store and upgrade slots record the icon and start position but
        // change nothing else.
        if(typeitem != typeItem.race)
        {
            draggedicon = GameObject.Find("Dragged Icon");
            // pointerDrag is the object being dragged, here this slot.
            mouse_ini_pos = data.pointerDrag.transform.position;

            //Inventory items
            if (typeitem == typeItem.inventory && this.gameObject.name != "EmptyItem")
            {
                // Hides the cursor until OnEndDrag shows it again, with the dragged icon following
                // the mouse instead.
                Cursor.visible = false;

                Enable_Dragged_Icon();

                //The fist check is to know if is active the item in the race row
                this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_item_dragged_and_selected;
                // Fades the item's own Image to half alpha while its slot takes the selection
                // tint.
                this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 128);
            }
        }      
    }

    /// <summary>
    /// Tracks the slot under the pointer in pointedItem and moves the highlight as that changes,
    /// then moves the dragged icon with the mouse.
    /// </summary>
    public void OnDrag(PointerEventData data)
    {
        //if is not a race itms
        if(typeitem != typeItem.race)
        {
            //if is a valid input, and is a inventory item
            if (typeitem == typeItem.inventory && data.pointerEnter != null && this.gameObject.name != "EmptyItem")
            {
                //if is inventory slot and is not new drag
                if ((data.pointerEnter.GetComponent<Items>() != null) && data.pointerEnter.GetComponent<Button>().interactable)
                {
                    //If I don't have a new item drag or if the item old is the same as the new
                    if (pointedItem == null && data.pointerEnter.GetComponent<Items>().inv_id != this.inv_id)
                    {
                        // First target: an enabled item slot other than the dragged one. Hovering
                        // over the dragged slot first leaves nothing highlighted.
                        pointedItem = data.pointerEnter;
                        pointedItem.GetComponentsInParent<Image>()[1].color = inventory_item_dragged_and_selected;
                        this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 128);
                    }
                    else if (pointedItem != null)
                    {
                        // The pointer moved to another slot: give the old target back its bag or
                        // race-row tint, chosen by its inv_id, then highlight the new one.
                        if (data.pointerEnter.GetComponent<Items>().inv_id != pointedItem.GetComponent<Items>().inv_id)
                        {
                            //Restore old slot color
                            if (pointedItem.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
                            {
                                pointedItem.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
                            }
                            else
                            {
                                pointedItem.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
                            }

                            pointedItem = data.pointerEnter;
                            pointedItem.GetComponentsInParent<Image>()[1].color = inventory_item_dragged_and_selected;
                            this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 128);
                        }

                    }
                }
                else
                {
                    //if is not a race item slot and is not the dragged slot (is a item)
                    if (data.pointerEnter.GetComponent<Items>() == null && data.pointerEnter.GetComponentInParent<Items>() != null && data.pointerEnter.GetComponentInParent<Button>().interactable)
                    {
                        //If the drag is the same like the begindrag
                        if (pointedItem == null && data.pointerEnter.GetComponentInParent<Items>().inv_id != this.inv_id)
                        {
                            // The pointer is on a child of an item slot, such as its label, so the
                            // slot is taken as the child's parent object.
                            pointedItem = data.pointerEnter.transform.parent.gameObject;
                            pointedItem.GetComponentsInParent<Image>()[1].color = inventory_item_dragged_and_selected;
                            this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 128);
                        }
                        //I've a new target drag
                        else if (pointedItem != null)
                        {
                            if (data.pointerEnter.GetComponentInParent<Items>().inv_id != pointedItem.GetComponent<Items>().inv_id)
                            {
                                //Restore old slot color
                                if (pointedItem.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
                                {
                                    pointedItem.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
                                }
                                else
                                {
                                    pointedItem.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
                                }

                                pointedItem = data.pointerEnter.transform.parent.gameObject;
                                pointedItem.GetComponentsInParent<Image>()[1].color = inventory_item_dragged_and_selected;
                                this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 128);
                            }
                        }
                    }
                    else
                    {
                        //Target emptyslots out of limits, currently the slots.
                        if(data.pointerEnter.GetComponent<Items>() == null && pointedItem != null)
                        {
                            // Over something that is not a slot: drop the highlight so no earlier
                            // target stays tinted.
                            if (pointedItem.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
                            {
                                pointedItem.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
                            }
                            else
                            {
                                pointedItem.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
                            }

                            pointedItem = null;
                        }
                    }
                }
            }

            //Move the dragged icon and display it
            if (typeitem == typeItem.inventory && this.gameObject.name != "EmptyItem")
            {
                Cursor.visible = false;
                // The icon sits 5 px right of the mouse.
                this.draggedicon.GetComponent<RectTransform>().position = new Vector3(Input.mousePosition.x + 5.0f, Input.mousePosition.y, Input.mousePosition.z - 5.0f);
            }
        }
    }

    /// <summary>
    /// Decides the drop in three cases: on an enabled Button, on a child of one, or elsewhere. Each
    /// case resets this slot's tints and then moves through ProccessDrag, deletes, or sets
    /// get_back.
    /// </summary>
    public void OnEndDrag(PointerEventData data)
    {
        //**Government all the functions for drag and drop items in inventory**
        //If I'm a inventory item
        if (typeitem != typeItem.race)
        {
            //If I'm a inventory item and not a empty item
            if (typeitem == typeItem.inventory && this.gameObject.name != "EmptyItem")
            {
                //If the drag is into a valid object
                if (data.pointerEnter != null && data.pointerEnter.GetComponent<Button>() != null && data.pointerEnter.GetComponent<Button>().interactable)
                {
                    // Restores this slot's resting tint and full alpha before the outcome is
                    // applied.
                    if (this.gameObject.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
                    {
                        this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
                        this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 255);
                    }
                    else
                    {
                        this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
                        this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 255);
                    }

                    //Deleting funtionality
                    if (typeitem == typeItem.inventory && this.gameObject.name != "EmptyItem" && data.pointerEnter.name == "DeleteInvetoryItem")
                    {
                        // A drop on DeleteInvetoryItem clears id and count. This slot's next
                        // Update then rebuilds it as empty, and that rebuild saves.
                        Disable_Dragged_Icon();
                        DataManager.instance.inventory_id[inv_id] = (int)item_state.empty;
                        DataManager.instance.inventory_id_cant[inv_id] = 0;
                    }
                    else
                    {
                        //Validade the drag
                        if (typeitem == typeItem.inventory && this.gameObject.name != "EmptyItem")
                        {
                            //If is a empty slot
                            if (data.pointerEnter.name == "EmptyItem")
                            {
                                // Empty and filled targets both go through ProccessDrag, which
                                // reads the target's Items for its inv_id and id.
                                ProccessDrag(data.pointerEnter, this);
                                SaveAndLoad.instance.Save();
                            }
                            //if is not a empty slot, but is a item and is not a race list
                            else if (data.pointerEnter.name != "EmptyItem" && data.pointerEnter.GetComponent<Items>() != null)
                            {
                                ProccessDrag(data.pointerEnter, this);
                                SaveAndLoad.instance.Save();
                            }
                            //Other wise get back with item
                            else if (data.pointerEnter.GetComponent<Items>() == null)
                            {
                                // A Button without Items refuses the drop, and the icon slides
                                // back.
                                get_back = true;
                            }
                        }
                    }
                }
                //If the drag is into a slot
                else if (data.pointerEnter != null && data.pointerEnter.GetComponentInParent<Button>() != null && data.pointerEnter.GetComponentInParent<Button>().interactable)
                {
                    // Same handling when the pointer lands on a child of a slot; the slot is taken
                    // as that child's parent.
                    if (this.gameObject.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
                    {
                        this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
                        this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 255);
                    }
                    else
                    {
                        this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
                        this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 255);
                    }

                    //Validade the drag
                    if (typeitem == typeItem.inventory && this.gameObject.name != "EmptyItem")
                    {
                        //If is a empty slot
                        if (data.pointerEnter.transform.parent.name == "EmptyItem")
                        {
                            ProccessDrag(data.pointerEnter.transform.parent.gameObject, this);
                            SaveAndLoad.instance.Save();
                        }
                        //if is not a empty slot, but is a item and is not a race list
                        else if (data.pointerEnter.transform.parent.name != "EmptyItem" && data.pointerEnter.GetComponentInParent<Items>() != null)
                        {
                            ProccessDrag(data.pointerEnter.transform.parent.gameObject, this);
                            SaveAndLoad.instance.Save();
                        }
                        //Other wise get back with item
                        else if (data.pointerEnter.GetComponentInParent<Items>() == null)
                        {
                            get_back = true;
                        }
                    }
                }
                else
                {
                    if (typeitem == typeItem.inventory)
                    {
                        // Dropped away from any enabled button: slide back, and clear the last
                        // highlighted target's tint and this slot's tints.
                        get_back = true;

                        if (pointedItem != null)
                        {
                            if (pointedItem.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
                            {
                                pointedItem.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
                                this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 255);
                            }
                            else
                            {
                                pointedItem.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
                                this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 255);
                            }
                        }

                        if (this.gameObject.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
                        {
                            this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_item_normal;
                            this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 255);
                        }
                        else
                        {
                            this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
                            this.gameObject.GetComponentsInParent<Image>()[0].color = new Color32(255, 255, 255, 255);
                        }
                    }
                }
            }
        }
        // Runs for every slot type, so the cursor returns even when no branch above did anything.
        Cursor.visible = true;
    }

    /// <summary>
    /// Applies a drop of item, which is this in both calls here, onto pointerEnter. Bag to bag
    /// swaps id and count, and race row to race row swaps ids. The two cross moves go through
    /// Move_Items_On_Inventory, gated by Verify_Race_List, with a same-id merge when moving back to
    /// the bag.
    /// </summary>
    private void ProccessDrag(GameObject pointerEnter, Items item)
    {
        //Off dragged color. Ex: Normal color
        pointerEnter.GetComponentsInParent<Image>()[1].color = inventory_item_normal;

        //If is a inventory item and is a inventory slot
        if (pointerEnter.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
        {
            //if is a inventory to invnetory, switch the itens
            if (item.inv_id <= DataManager.instance.Inventory_Length - 1)
            {
                int temp = DataManager.instance.inventory_id[item.inv_id];
                int temp_cant = DataManager.instance.inventory_id_cant[item.inv_id];
                DataManager.instance.inventory_id[item.inv_id] = DataManager.instance.inventory_id[pointerEnter.GetComponent<Items>().inv_id];
                DataManager.instance.inventory_id[pointerEnter.GetComponent<Items>().inv_id] = temp;
                DataManager.instance.inventory_id_cant[item.inv_id] = DataManager.instance.inventory_id_cant[pointerEnter.GetComponent<Items>().inv_id];
                DataManager.instance.inventory_id_cant[pointerEnter.GetComponent<Items>().inv_id] = temp_cant;
                Disable_Dragged_Icon();
            }
            else
            {
                // Race row to bag: when Verify_Race_List returns false for the bag target's id,
                // this race-row item moves to that bag slot. Otherwise only a target with the same
                // id takes it, adding one to its stack.
                if (!DataManager.instance.Verify_Race_List(pointerEnter.GetComponent<Items>().id))
                {
                    DataManager.instance.Move_Items_On_Inventory(this, pointerEnter.GetComponent<Items>().inv_id, false);
                    Disable_Dragged_Icon();
                }
                else
                {
                    if (pointerEnter.GetComponent<Items>().id == item.id)
                    {
                        DataManager.instance.inventory_id[item.inv_id] = (int)item_state.empty;
                        DataManager.instance.inventory_id_cant[pointerEnter.GetComponent<Items>().inv_id]++;
                        Disable_Dragged_Icon();
                    }
                }

                //If the item to drag it has no diference, show it on the row earlier.
                if (DataManager.instance.Verify_Race_List(pointerEnter.GetComponent<Items>().id))
                {
                    // If Verify_Race_List returns true for the target's id after these steps, the
                    // icon slides back.
                    get_back = true;
                }
            }
        }
        else
        {
            //Restore original color
            pointerEnter.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;

            //Drop
            if (item.inv_id <= DataManager.instance.Inventory_Length - 1)
            {
                // Bag to race row: refused and sent back when Verify_Race_List returns true for
                // the dragged id. inv_id here is this slot's, the same as item.inv_id.
                if (!DataManager.instance.Verify_Race_List(item.id))
                {
                    DataManager.instance.Move_Items_On_Inventory(pointerEnter.GetComponent<Items>(), inv_id, true);
                    Disable_Dragged_Icon();
                }
                else
                {
                    get_back = true;
                }
            }
            //Switch 
            else
            {
                // Race row to race row swaps ids only, as the click path does.
                int temp = DataManager.instance.inventory_id[item.inv_id];
                DataManager.instance.inventory_id[item.inv_id] = DataManager.instance.inventory_id[pointerEnter.GetComponent<Items>().inv_id];
                DataManager.instance.inventory_id[pointerEnter.GetComponent<Items>().inv_id] = temp;
                Disable_Dragged_Icon();
            }
        }
    }

    //Display the dragged icons
    private void Disable_Dragged_Icon()
    {
        // Parks the shared icon at the origin and hides both of its Images. Index 0 is the first
        // Image in Dragged Icon or its children, and index 1 holds the item sprite.
        this.draggedicon.GetComponent<RectTransform>().position = new Vector3(0, 0, 0);
        this.draggedicon.GetComponentsInChildren<Image>()[0].enabled = false;
        this.draggedicon.GetComponentsInChildren<Image>()[1].enabled = false;
    }

    private void Enable_Dragged_Icon()
    {
        // Shows the icon frame and copies this slot's sprite into the second Image.
        this.draggedicon.GetComponentsInChildren<Image>()[0].enabled = true;
        this.draggedicon.GetComponentsInChildren<Image>()[1].sprite = this.gameObject.GetComponent<Image>().sprite;
        this.draggedicon.GetComponentsInChildren<Image>()[1].enabled = true;
    }

    /// <summary>
    /// Moves one unit between the bag and the race row without a target slot. A bag item goes to
    /// the first empty race-row entry; a race-row item goes back to a matching bag stack or the
    /// first free bag slot. Only reached from Clicked while a selection is held; both branches
    /// clear that selection, and the method saves at the end.
    /// </summary>
    private void Double_Click()
    {
        //Is a iventory slot
        if (this.gameObject.GetComponent<Items>().inv_id <= DataManager.instance.Inventory_Length - 1)
        {
            this.gameObject.GetComponentsInParent<Image>()[1].color = inventory_item_normal;

            // alreadyThere turns true when the same id is already in the race row, which blocks the
            // move. freeSlot counts empty entries whose race slot is unlocked, with 4 - Count + i
            // mapping entries to slots 0 to 3; e.g. Count 12 and i 9 give slot 1.
            bool alreadyThere = false;
            int freeSlot = 0;
            //Verify if the items has in the option
            for (int i = DataManager.instance.inventory_id.Count - 4; i < DataManager.instance.inventory_id.Count; i++)
            {
                //if I have one item with the same id
                if (DataManager.instance.inventory_id[i] == this.id)
                {
                    alreadyThere = true;
                    break;
                }
                else
                {
                    //If the option is unlocked
                    if (DataManager.instance.inventory_id[i] == (int)item_state.empty && DataManager.instance.race_slots_status[4 - DataManager.instance.inventory_id.Count + i])
                    {
                        //Verify free slots
                        freeSlot++;
                    }
                }
            }

            //If isn't a new item in the race row and have a free slot
            if (!alreadyThere && freeSlot > 0)
            {
                //Get the free slot and put the item in there
                for(int i = DataManager.instance.inventory_id.Count - 4; i < DataManager.instance.inventory_id.Count; i++)
                {
                    // Takes the first empty entry in the row, reusing freeSlot to hold its index.
                    if (DataManager.instance.inventory_id[i] == (int)item_state.empty)
                    {
                        freeSlot = i;
                        break;
                    }
                }

                //Copy itens
                DataManager.instance.inventory_id[freeSlot] = this.id;
                // One unit leaves the bag stack. A stack of 2 drops to 1 and stays; a stack of 1
                // drops to 0 and its bag entry is cleared.
                DataManager.instance.inventory_id_cant[inv_id]--;

                //Propagate or delete
                if (DataManager.instance.inventory_id_cant[inv_id] == 0)
                {
                    DataManager.instance.inventory_id[inv_id] = (int)item_state.empty;
                }
            }
            DataManager.instance.Selected_Inventory_Item = null; 
        }
        else
        {
            //Is a inventory slot that i'm fill with the item
            DataManager.instance.Selected_Inventory_Item.GetComponentsInParent<Image>()[1].color = inventory_race_item_normal;
            // Here alreadyThere means the id already has a bag stack at index. freeSlot counts empty
            // bag slots met before such a stack is found.
            bool alreadyThere = false;
            int freeSlot = 0;
            int index = 0;
            for (int i = 0; i <= (DataManager.instance.Inventory_Length - 1); i++)
            {
                //Verify if the actual item in inventory is the same item in the race
                if (DataManager.instance.inventory_id[i] == this.id)
                {
                    alreadyThere = true;
                    index = i;
                    break;
                }
                else
                {
                    //If isnt a same item, verify if the position is free
                    if (DataManager.instance.inventory_id[i] == (int)item_state.empty)
                    {
                        freeSlot++;
                    }
                }
            }

            //If the item is already in the inventory add to it, otherwise use a free slot
            if(alreadyThere)
            {
                // Merge into the existing stack and clear the race-row entry.
                DataManager.instance.inventory_id_cant[index]++;
                DataManager.instance.inventory_id[inv_id] = (int)item_state.empty;
            }
            else if (freeSlot > 0)
            {
                // No stack yet: the first empty bag slot gets the id with a count of 1. When the
                // bag has neither a stack nor a free slot, nothing changes.
                for(int i = 0; i <= (DataManager.instance.Inventory_Length - 1); i++)
                {
                    if (DataManager.instance.inventory_id[i] == (int)item_state.empty)
                    {
                        freeSlot = i;
                        break;
                    }
                }
                //Copy the free position to the new one
                DataManager.instance.inventory_id[freeSlot] = this.id;
                DataManager.instance.inventory_id_cant[freeSlot] = 1;
                DataManager.instance.inventory_id[inv_id] = (int)item_state.empty;
            }

            DataManager.instance.Selected_Inventory_Item = null;

        }
        // Saves even when neither branch changed anything.
        SaveAndLoad.instance.Save();
    }
}
