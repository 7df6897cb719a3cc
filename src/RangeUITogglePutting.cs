using UnityEngine;

/// <summary>
/// The putting toggle on a disc tile: whether the disc goes to the putting bag.
/// </summary>
public class RangeUITogglePutting : MonoBehaviour
{
	public Rangekiekot kiekot;
	public int numero;
	public bool value;

	void OnClick()
	{
		value = !value;
		kiekot.kiekot[numero].putting = value;
		kiekot.DrivingPuttingToggle();
	}
}
