/*
 * On click, asks the assigned Range to open the range named in rangenimi.
 */
using UnityEngine;

public class OpenRange : MonoBehaviour {
	[SerializeField]
	private Range peli;
   public string rangenimi;

	void OnClick()
	{
		peli.OpenRange (rangenimi);
	}
}
