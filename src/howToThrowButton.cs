using UnityEngine;
using System.Collections;

/// <summary>
/// Replays the throw demo from the help popup. The listener runs as a coroutine on this button.
/// </summary>
public class howToThrowButton : MonoBehaviour
{
	public delegate IEnumerator HowToThrowButtonClick();
	public static event HowToThrowButtonClick OnHowToThrowButtonClick;

	void OnClick()
	{
		if (OnHowToThrowButtonClick != null)
		{
			StartCoroutine(OnHowToThrowButtonClick());
		}
	}
}
