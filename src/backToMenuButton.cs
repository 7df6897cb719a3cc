using UnityEngine;
using System.Collections;

/// <summary>
/// Leaves the range for the menu. The listener runs as a coroutine on this button.
/// </summary>
public class backToMenuButton : MonoBehaviour
{
	public delegate IEnumerator BackToMenu();
	public static event BackToMenu OnBackToMenu;

	void OnClick()
	{
		if (OnBackToMenu != null)
		{
			StartCoroutine(OnBackToMenu());
		}
	}
}
