using UnityEngine;
using System.Collections;

/// <summary>
/// Closes the first-time tutorial. The listener runs as a coroutine on this button.
/// </summary>
public class closeTutorialButton : MonoBehaviour
{
	public delegate IEnumerator CloseTutorialButtonClick();
	public static event CloseTutorialButtonClick OnCloseTutorialButtonClick;

	void OnClick()
	{
		if (OnCloseTutorialButtonClick != null)
		{
			StartCoroutine(OnCloseTutorialButtonClick());
		}
	}
}
