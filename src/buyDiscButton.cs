using UnityEngine;

/// <summary>
/// Sits in a disc's info preview with that disc's record; a click buys a new one of it.
/// </summary>
public class buyDiscButton : MonoBehaviour
{
	public string nopeus;
	public string tyyppi;
	public string muovi;
	public string nimi;
	public string prefab;
	public string paino;
	public string vari;
	public string stamp;
	public string durability;

	void OnClick()
	{
		// A bought disc is unworn and goes to both the driving and the putting bag.
		GetComponentInParent<Rangekiekot>().BuyDisc(nopeus, tyyppi, muovi, nimi, prefab, paino, vari, stamp, "0", durability, "true", "true");
	}
}
