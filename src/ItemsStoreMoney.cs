/*
 * Shows DataManager's money in the first child Text every frame, coloured with No_Money_Color when
 * the balance is exactly zero and with Normal_Color otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemsStoreMoney : MonoBehaviour {
	public Color32 Normal_Color = new Color32 (0, 0, 0, 255);
	public Color32 No_Money_Color = new Color32(190, 15, 40, 255);
	
	// Use this for initialization
	void Start () {
		Update ();
	}
	
	// Update is called once per frame
	void Update () {
		GetComponentInChildren<Text> ().text = DataManager.instance.money + string.Empty;
		// Only zero counts as no money; any other value, including a negative one, gets the normal
		// colour.
		if (DataManager.instance.money == 0) {
			GetComponentInChildren<Text> ().color = No_Money_Color;
		} else {
			GetComponentInChildren<Text> ().color = Normal_Color;
		}
	}
}
