/*
 * Shows the player's worth as dollars, fetching the player's Company and the Text on the first
 * Update and writing "$" plus worth times 10000, truncated, on each later frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawScoreUI : MonoBehaviour {

	public Company company;

	int worth;

	Text text;

	void Update () {

		if (company == null) {
			company = GameLogic.Player.GetComponent<Company>();

			worth = (int)(company.Worth * 10000);

			text = this.GetComponent<Text> ();
		}
		else 
		{
			worth = (int)(company.Worth * 10000);
			text.text = "$" + worth;
		}
	}
}
