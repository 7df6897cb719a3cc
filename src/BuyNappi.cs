/*
 * Opens a store listing through a market link when clicked.
 */
using UnityEngine;

public class BuyNappi : MonoBehaviour {

	void OnClick()
	{
		Application.OpenURL(
			"market://details?id=fi.sylanex.discgolfgame");
	}
}
