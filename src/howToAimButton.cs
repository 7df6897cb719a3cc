using UnityEngine;
using System.Collections;

/// <summary>
/// Replays the aim demo from the help popup. The listener runs as a coroutine on this button.
/// </summary>
public class howToAimButton : MonoBehaviour
{
	public delegate IEnumerator HowToAimButtonClick();
	public static event HowToAimButtonClick OnHowToAimButtonClick;

	void OnClick()
	{
		if (OnHowToAimButtonClick != null)
		{
			StartCoroutine(OnHowToAimButtonClick());
		}
	}
}
