/*
 * Shows one game value in a Unity UI Text, chosen by TypeOfLabel, and refreshes it only when
 * RaceManager's Fps counter is divisible by 4 and GameManager reports FromStart.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreLb : MonoBehaviour {
	public LabelType TypeOfLabel;
	private Text UIText;

	// Use this for initialization
	void Awake ()
	{
		UIText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// A refresh happens only when Fps % 4 is 0: at Fps 8 the text updates, and at Fps 9 it
		// keeps its previous value.
		if((RaceManager.Instance.Fps % 4 == 0) && GameManager.Instance.FromStart)
		{
			if(TypeOfLabel == LabelType.Curita)
			{
				UIText.text = Mathf.RoundToInt(DataManager.instance.current_MoneyCurita).ToString();
			}
			else if(TypeOfLabel == LabelType.ActualScore)
			{
				UIText.text = Mathf.RoundToInt(DataManager.instance.current_score).ToString();
			}
			else if(TypeOfLabel == LabelType.Record)
			{
				// Entry 0 of the score list is read as the record, and an empty list shows the
				// placeholder instead.
				if(DataManager.instance.score_list.Count != 0)
				UIText.text = Mathf.RoundToInt(DataManager.instance.score_list[0].score).ToString();
				else
				UIText.text = "00000";
			}
			else if(TypeOfLabel == LabelType.Coins)
			{
				UIText.text = DataManager.instance.money.ToString();
			}
		}
	}
}
