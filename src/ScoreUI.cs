/*
 * Refills the high-score panel whenever DataManager raises Update_Score_List, then clears the flag
 * so the refill happens once per request.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUI : MonoBehaviour
{

    public GameObject score_list_panel;

    void Update()
    {
        if (DataManager.instance.Update_Score_List)
        {
            for (int i = 0; i < DataManager.instance.score_list.Count; i++)
            {
                // Rows are found by child names "0", "1" and so on, so the panel needs one named
                // child per list entry; a missing row makes FindChild return null and this line
                // throws.
                GameObject row = score_list_panel.transform.FindChild(i.ToString()).gameObject;
                // The score is rounded to the nearest integer for display, e.g. 1234.6 shows as
                // 1235.
                row.transform.FindChild("Score").GetComponent<Text>().text = Mathf.RoundToInt(DataManager.instance.score_list[i].score).ToString();
                row.transform.FindChild("Date").GetComponent<Text>().text = DataManager.instance.score_list[i].date;
                row.transform.FindChild("Time").GetComponent<Text>().text = DataManager.instance.score_list[i].time;
            }

            DataManager.instance.Update_Score_List = false;
        }
    }




}
