using UnityEngine;
using System.Collections;

/// <summary>
/// Replays the putt demo from the help popup. The listener runs as a coroutine on this button.
/// </summary>
public class howToPuttButton : MonoBehaviour
{
	public delegate IEnumerator HowToPuttButtonClick();
	public static event HowToPuttButtonClick OnHowToPuttButtonClick;

	void OnClick()
	{
		if (OnHowToPuttButtonClick != null)
		{
			StartCoroutine(OnHowToPuttButtonClick());
		}
	}
}
