/*
 * Shows a shop item's description and price. It uses the English text when Language is English and
 * the Spanish text for any other value, and colours text grey for locked items, black for unlocked
 * ones and green for purchased ones.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// -1 marks empty inventory and race slots, while 0 to 2 are upgrade states that DataManager stores
/// as ints.
/// </summary>
public enum item_state { empty = -1, locked = 0, unlocked = 1, purchased = 2 }

public class Description : MonoBehaviour {

    public Text description;
    public Text price;

    [TextArea(5, 20)]
    public string item_lock_Spanish;
    [TextArea(5, 20)]
    public string item_lock_English;

    [TextArea(5, 20)]
    public string item_unlock_Spanish;
    [TextArea(5, 20)]
    public string item_unlock_English;

    public Color32 lock_color = new Color32(110, 110, 110, 255); 
    public Color32 unlock_color = new Color32(0, 0, 0, 255); 
    public Color32 purchased_color = new Color32(40, 190, 40, 255);
 
    public void Show_Item_Lock()
    {
        description.GetComponent<Text>().color = lock_color;
        
        if (DataManager.instance.Language == (int)language_enum.English)
        {
            description.GetComponent<Text>().text = item_lock_English;
        }
        else
        {
            description.GetComponent<Text>().text = item_lock_Spanish;
        }
    }

    public void Show_Item_UnLock()
    {
        description.GetComponent<Text>().color = unlock_color;
        if (DataManager.instance.Language == (int)language_enum.English)
        {
            description.GetComponent<Text>().text = item_unlock_English;
        }
        else
        {
            description.GetComponent<Text>().text = item_unlock_Spanish;
        }
    }

    /// <summary>
    /// A locked item hides its number behind a fixed placeholder drawn in the lock colour.
    /// </summary>
    public void Show_Price (int value, bool locked)
    {
        if (!locked)
        {
            price.GetComponent<Text>().color = unlock_color;
            price.GetComponent<Text>().text = value.ToString();
        }
        else
        {
            price.GetComponent<Text>().color = lock_color;
            price.GetComponent<Text>().text = "?????"; 
        }
    }

    /// <summary>
    /// The price greys out while the description turns green. The word shown is fixed in code, not
    /// taken from the inspector strings.
    /// </summary>
    public void Purchased()
    {
        price.GetComponent<Text>().color = lock_color;
        description.GetComponent<Text>().color = purchased_color;
        if (DataManager.instance.Language == (int)language_enum.English)
        {
            description.GetComponent<Text>().text = "PURCHASED";
        }
        else
        {
            description.GetComponent<Text>().text = "COMPRADO";
        }
    }
}
