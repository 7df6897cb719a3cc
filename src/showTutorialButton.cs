using UnityEngine;
using System.Collections;

/// <summary>
/// Starts the first-time tutorial from its prompt. The listener runs as a coroutine on this button.
/// </summary>
public class showTutorialButton : MonoBehaviour
{
	public delegate IEnumerator ShowTutorialButtonClick();
	public static event ShowTutorialButtonClick OnShowTutorialButtonClick;

	void OnClick()
	{
		if (OnShowTutorialButtonClick != null)
		{
			StartCoroutine(OnShowTutorialButtonClick());
		}
	}
}
