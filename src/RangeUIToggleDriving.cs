using UnityEngine;

/// <summary>
/// The driving toggle on a disc tile: whether the disc goes to the driving bag.
/// </summary>
public class RangeUIToggleDriving : MonoBehaviour
{
	public Rangekiekot kiekot;
	public int numero;
	public bool value;

	void OnClick()
	{
		value = !value;
		kiekot.kiekot[numero].driving = value;
		kiekot.DrivingPuttingToggle();
	}
}
