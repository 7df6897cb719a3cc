using UnityEngine;

/// <summary>
/// Starts the range from its intro as a round.
/// </summary>
public class startRoundButton : MonoBehaviour
{
	[SerializeField]
	private Range peli;
	[SerializeField]
	private Rangevalikot valikot;

	void OnClick()
	{
		peli.state = Range.State.Kierros;
		valikot.StartHole();
	}
}
