using UnityEngine;
using System.Collections;

/// <summary>
/// Restarts the range from the options popup. The listener runs as a coroutine on this button.
/// </summary>
public class restartButton : MonoBehaviour
{
	public delegate IEnumerator Restart();
	public static event Restart OnRestart;

	void OnClick()
	{
		if (OnRestart != null)
		{
			StartCoroutine(OnRestart());
		}
	}
}
