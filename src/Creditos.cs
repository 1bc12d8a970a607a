using UnityEngine;

/// <summary>
/// Swaps between two panels and scrolls the credits upward, resetting them to y -1032 after they
/// pass y 2100 so the scroll loops.
/// </summary>
public class Creditos : MonoBehaviour {

	public bool ScrollUp;
	public GameObject ToHide;
	public GameObject ToShow;
	public GameObject CreditosText;

	public void Action()
	{
		if(ToHide && ToShow)
		{
			ToHide.SetActive(false);
			ToShow.SetActive(true);
			if(CreditosText)
			{
				// Each time the panel opens, the credits text goes back to its start height so the
				// scroll begins again from the bottom.
				CreditosText.transform.position = new Vector2(CreditosText.transform.position.x, -1032);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(ScrollUp)
		{
			if(transform.position.y <= 2100)
			{
				// Scaling by deltaTime moves the credits 60 units per second at any frame rate.
				transform.position = new Vector2(transform.position.x, transform.position.y + Time.deltaTime * 60);
			}
			else
			{
				transform.position = new Vector2(transform.position.x, -1032);
			}
		}
	}
}
