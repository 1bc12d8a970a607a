/*
 * Keeps the game's persistent state in one object that survives scene loads and is reached through
 * the static instance. DefaultConfiguration lays out the lists: the inventory lists hold
 * Inventory_Length ordinary slots followed by four race-linked slots, and UpdateRaceList copies
 * those into race_id. addInventoryItem and Purchase_Upgrade spend money, and
 * Move_Items_On_Inventory shifts ids and counts between slots. Update grows the run score during
 * play, UpdateScoreList files that score into the ranking, and LoadLevel saves before changing
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DataManager : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake, so every script reads the same data through it.
    /// </summary>
    public static DataManager instance;
    /// <summary>
    /// Count of ordinary inventory slots. The inventory lists are four longer, and those tail
    /// entries back the race slots.
    /// </summary>
    private int inventory_length = 12;

    public int money;
    public List<bool> store_items_status;
    /// <summary>
    /// Item id per slot, with item_state.empty (-1) marking a free one. inventory_id_cant holds the
    /// stack count for the same index.
    /// </summary>
    public List<int> inventory_id;
    public List<int> inventory_id_cant;
    public List<bool> race_slots_status;
    public List<int> race_id;
    public List<int> upgrade_status;
    public List<GameObject> lista_items;

    public List<Material> lista_upgrades_materials;
    
    public List<Score> score_list;
    public float current_score;
    /// <summary>
    /// Reset to 4 by defaults and by every LoadLevel. UpdateMoneyCurita doubles it: 4, 8, 16.
    /// </summary>
    public int current_MoneyCurita;
    /// <summary>
    /// Stays -1 until an upgrade with id 4 or above is bought, then holds that item's inv_id.
    /// </summary>
    public int current_Upgrade_material;

    private string player_name;
    private byte[] character_image;
    private bool short_feet;
    private bool update_score_list;

    private GameObject selected_inventory_item;

    //---------Player Configuration------
    public character_data character_configuration;
    //---------Player Configuration------

    private int language;
    public int Quality;
    public bool FirstTime = true;

    void Awake()
    {
        // A later copy destroys its whole GameObject, so components on that object go with it.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if(instance != this)
        {
           DestroyImmediate(this.gameObject);
        }
    }

    void Update()
    {
        // Adds half a point per second, so 60 seconds adds 30. Nothing accrues while the player is
        // Dead or Stop.
        if (PlayerManager.Instance != null && PlayerManager.Instance.State != PlayerState.Dead && PlayerManager.Instance.State != PlayerState.Stop)
            current_score += Time.deltaTime * 0.5f;
    }

    /// <summary>
    /// Resets profile, appearance, money and progress. Every list is rebuilt.
    /// </summary>
    public void DefaultConfiguration()
    {
        character_image = null;
        player_name = "UnknowUser";
        short_feet = false;
        language = (int)language_enum.Spanish;

        character_configuration.gpr_skin_element = "Male_14";
        character_configuration.gpr_hair_element = "Male_21";
        character_configuration.gpr_short_element = "Male_32";
        character_configuration.gpr_tshirt_element = "Male_43";

        character_configuration.hair_color.r = 22;
        character_configuration.hair_color.g = 121;
        character_configuration.hair_color.b = 159;
        character_configuration.hair_color.a = 255;

        Quality = -1;
        money = 0;

        current_MoneyCurita = 4;
        current_Upgrade_material = -1;

        store_items_status = new List<bool>();
        inventory_id = new List<int>();
        inventory_id_cant = new List<int>();
        race_slots_status = new List<bool>();
        race_id = new List<int>();
        upgrade_status = new List<int>(10);

        for (int i = 0; i < 14; i++)
        {
            store_items_status.Add(true);
        }

        // 12 ordinary plus 4 race-linked slots, all empty. The count list below gets a 0 for each.
        for (int i = 0; i < inventory_length+4; i++)
        {
            inventory_id.Add((int)item_state.empty);
        }

        for (int i = 0; i < inventory_length+4; i++)
        {
            inventory_id_cant.Add(0);
        }

        // Only the first race slot starts open, and buying item id 3 opens the others in order.
        race_slots_status.Add(true);
        for (int i = 1; i < 4; i++)
        {
            race_slots_status.Add(false);
        }

        for (int i = 0; i < 4; i++)
        {
            race_id.Add((int)item_state.empty);
        }

        // Ids 0 to 3 start unlocked (1) and ids 4 to 9 start locked (0), matching item_state.
        for (int i = 0; i < 10; i++)
        {
            if (i < 4)
            {
                upgrade_status.Add(1);
            }
            else
            {
                upgrade_status.Add(0);
            }   
        }

        score_list = new List<Score>();
       
        current_score = 0;

        update_score_list = true;
    }

    /// <summary>
    /// Returns 0 when money is short, -2 when an id 3 purchase finds every race slot open, -1 when
    /// no ordinary slot matches or is free, and 1 on success. Example: with money 50, value 20 and
    /// id 5 already in slot 2, slot 2 gains one and 30 remains.
    /// </summary>
    public int addInventoryItem(Items item)
    {
        int occupied_slots = 0;

        if (money >= item.value)
        {
            // Id 3 buys a race slot rather than an item and opens the first closed one.
            if (item.id == 3)
            {
                bool all_slots_open = true;

                for (int i = 0; i < race_slots_status.Count; i++)
                {
                    if (!race_slots_status[i])
                    {
                        race_slots_status[i] = true;
                        money -= item.value;
                        all_slots_open = false; 
                        break;
                    }
                }

                if (all_slots_open)
                {
                    return -2;
                }
            }
            else
            {
                bool not_found = true;
                int found_slot = 0;

                // Only the first Count-4 slots (12) are searched, so the race-linked tail slots
                // never receive purchases.
                for (int i = 0; i < inventory_id.Count - 4; i++)
                {
                    if (inventory_id[i] == item.id)
                    {
                        found_slot = i;
                        not_found = false;
                        break;

                    }
                }

                if (not_found)
                {
                    for (int i = 0; i < inventory_id.Count - 4; i++)
                    {
                        if (inventory_id[i] == (int)item_state.empty)
                        {
                            money -= item.value;
                            inventory_id[i] = item.id;
                            inventory_id_cant[i] += 1;
                            break;
                        }
                        occupied_slots++;
                    }
                }
                else
                {
                    money -= item.value;
                    inventory_id_cant[found_slot] += 1;
                }
            }

            // occupied_slots reaches 12 only when every ordinary slot was scanned without finding a
            // free one. It stays 0 when stacking or buying a race slot.
            if (occupied_slots == inventory_id.Count-4)
                return -1;
        }
        else
        {
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// Race slot 0 reads inventory index 16+0-4 = 12 and slot 3 reads index 15, so id must be 0 to
    /// 3.
    /// </summary>
    public void UpdateRaceList(int id)
    {
        race_id[id] = inventory_id[inventory_id.Count + id - 4];
    }

    public GameObject Selected_Inventory_Item
    {
        get { return selected_inventory_item; }
        set { selected_inventory_item = value; }
    }

    /// <summary>
    /// Stamps the run score with day/month/year and short time, inserts it in descending order,
    /// keeps ten entries, then clears the run score and flags the list for redisplay.
    /// </summary>
    public void UpdateScoreList()
    {
        System.DateTime date = System.DateTime.Now;

        Score new_score = new Score();
        
        string date_text = date.Day.ToString() + "/" + date.Month.ToString() + "/" + date.Year.ToString();
        string time_text = date.ToShortTimeString();
        
        new_score.score = current_score;
        new_score.date = date_text;
        new_score.time = time_text;
        score_list.Add(new_score);

        // Swaps the new entry forward past lower scores. Example: [90,50,20] plus 60 becomes
        // [90,50,60,20], then [90,60,50,20], and 90 stops it. Equal scores stay behind older ones.
        for (int i = score_list.Count - 1; i >= 0; i--)
        {
            if (score_list[i].score < new_score.score)
            {
                Score temporal = score_list[i];
                score_list[i] = new_score;
                score_list[i + 1] = temporal;
            }
        }

        // One entry is added per call, so dropping index 10 keeps the list at ten.
        if (score_list.Count > 10)
        {
            score_list.RemoveAt(10);
        }

        current_score = 0;
        
        update_score_list = true;
    }

    public void UpdateCurrentScore(int value)
    {
        current_score += value;
    }

    public void UpdateMoney(int value)
    {
        money += value;
    }

    /// <summary>
    /// Returns false and changes nothing when money is short. Buying any of ids 0 to 3 unlocks
    /// every still-locked upgrade from 4 to 9, and buying id 4 or above sets the current material.
    /// </summary>
    public bool Purchase_Upgrade(Items item)
    {
        if (money >= item.value)
        {
            money -= item.value;
            upgrade_status[item.id] = (int)item_state.purchased;

            if (item.id < 4)
            {
                for (int i = 4; i < 10; i++)
                {
                    if (upgrade_status[i] == (int)item_state.locked)
                    {
                        upgrade_status[i] = (int)item_state.unlocked;
                    }
                }
            }
            else
            {
                instance.current_Upgrade_material = item.inv_id;
            }

            return true;
        }
        return false;
    }

    public int Inventory_Length
    {
        get { return inventory_length; }
    }

    public string Player_Name
    {
        get { return player_name; }
        set { player_name = value; }
    }

    public byte[] Character_Image
    {
        get { return character_image; }
        set { character_image = value; }
    }

    public bool Short_Feet
    {
        get { return short_feet; }
        set { short_feet = value; }
    }

    public int Language
    {
        get { return language; }
        set { language = value; }
    }

    /// <summary>
    /// Saves before leaving, and resets timeScale to 1 so a paused game does not start the next
    /// scene frozen.
    /// </summary>
    public void LoadLevel(string level)
    {
        SaveAndLoad.instance.Save();
        Time.timeScale = 1;
        current_MoneyCurita = 4;
        Application.LoadLevel(level);
    }

    public bool Update_Score_List
    {
        get { return update_score_list; }
        set { update_score_list = value; }
    }

    public void UpdateMoneyCurita()
    {
        current_MoneyCurita = current_MoneyCurita * 2;
    }

    public void CloseApp()
    {
        Application.Quit();
    }

    /// <summary>
    /// Moves the item from slot item.inv_id to slot pos by rewriting ids and counts. If an ordinary
    /// slot already holds that id, the item stacks there instead and the destination's contents may
    /// move back into the source.
    /// </summary>
    public void Move_Items_On_Inventory(Items item, int pos, bool direction)
    {
        bool not_found = true;
        int found_slot = 0;
        
        //verifico si no hay mas elementos del mismo tipo que el que busco dentro del inventario
        for (int i = 0; i < inventory_id.Count - 4; i++)
        {
            if (inventory_id[i] == item.id && inventory_id[i] != (int)item_state.empty && i != item.inv_id)
            {
                found_slot = i;
                not_found = false;
                break;

            }
        }

        //...en el caso de que no exista el mismo elemento dentro, ejecuto el codigo
        if (not_found)
        {
            if (inventory_id[pos] == (int)item_state.empty) //si el espacio de destino esta vacio
            {
                inventory_id[pos] = item.id; //coloco el Item en el espacio destino

                inventory_id_cant[pos] += 1;

                inventory_id[item.inv_id] = (int)item_state.empty;
                inventory_id_cant[item.inv_id] = 0;
            }

            else if (inventory_id_cant[pos] == 1) //si el espacio de destino no esta vacio y tiene un solo item
            {
                int key;

                key = inventory_id[pos]; // guardo el id de lo que había en el espacio destino

                inventory_id[pos] = item.id; // guardo el id del item que buscamos en el espacio destino

                inventory_id[item.inv_id] = key;

                if (direction == true)
                {
                    if (item.id == (int)item_state.empty)
                        inventory_id_cant[pos] -= 1;
                }
            }

            else if (direction == true)
            {
                // When the destination holds several items and the source is already empty, the
                // source simply takes the destination id and the destination count drops by one.
                if (inventory_id[item.inv_id] == (int)item_state.empty) // si el espacio de origen esta vacio
                {
                    inventory_id[item.inv_id] = inventory_id[pos]; //guardar en el espacio de origen el id del espacio destino
                    inventory_id_cant[pos] -= 1;
                }
                else // si el espacio de origen esta ocupado
                {
                    for (int i = 0; i < inventory_id.Count - 4; i++) //buscar un espacio vacio dentro del inventario
                    {
                        if (inventory_id[i] == (int)item_state.empty)
                        {
                            inventory_id[i] = item.id;//guardar en ese espacio vacio el id del item que buscamos
                            inventory_id_cant[i] += 1;
                            inventory_id[item.inv_id] = (int)item_state.empty;//guardar id empty en espacio  de origen
                            inventory_id[item.inv_id] = inventory_id[pos];//guardar en el espacio de origen el id del espacio destino
                            inventory_id_cant[pos] -= 1;
                            break;
                        }
                    }
                }
            }

            else if (direction == false)
            {
                // The item goes to the first free ordinary slot, the source takes the destination
                // id, and the destination loses one. If no slot is free, nothing changes.
                for (int i = 0; i < inventory_id.Count - 4; i++) //buscar un espacio vacio dentro del inventario
                {
                    if (inventory_id[i] == (int)item_state.empty)
                    {
                        inventory_id[i] = item.id; //guardar en ese espacio vacio el id del item que buscamos
                        inventory_id_cant[i] += 1; 
                        inventory_id[item.inv_id] = (int)item_state.empty; //guardar id empty en espacio  de origen
                        inventory_id[item.inv_id] = inventory_id[pos]; //guardar en el espacio de origen el id del espacio destino
                        inventory_id_cant[pos] -= 1;
                        break;
                    }
                }
            }
        }
        else //...en el caso de que si exista elemento dentro
        {
            // The moved item joins the matching stack at found_slot, and its source slot is cleared
            // to empty with count 0.
            inventory_id_cant[found_slot] += 1;
            inventory_id[item.inv_id] = (int)item_state.empty;
            inventory_id_cant[item.inv_id] = 0;

            // A lone destination item moves wholly into the source. From a larger stack, one id is
            // copied into the source and the stack shrinks by one.
            if (inventory_id[pos] != (int)item_state.empty && inventory_id_cant[pos] == 1)
            {
                inventory_id[item.inv_id] = inventory_id[pos];
                inventory_id[pos] = (int)item_state.empty;
                inventory_id_cant[pos] = 0; 
            }
            else if (inventory_id[pos] != (int)item_state.empty && inventory_id_cant[pos] > 1)
            {
                inventory_id[item.inv_id] = inventory_id[pos];
                inventory_id_cant[pos] -= 1;        
            }
        }
    }

    /// <summary>
    /// True when any race slot carries id. Asking for item_state.empty always gives false.
    /// </summary>
    public bool Verify_Race_List(int id)
    {
        for (int i = 0; i < race_id.Count; i++)
        {
            if (race_id[i] == id && race_id[i] != (int)item_state.empty)
            {
                return true;
            }
        }
        return false;
    }
}
