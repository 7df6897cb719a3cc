using UnityEngine;

/// <summary>
/// Starts play from the range's intro.
/// </summary>
public class startButton : MonoBehaviour
{
	[SerializeField]
	private Rangevalikot valikot;

	void OnClick()
	{
		valikot.StartHole();
	}
}
