using UnityEngine;

/// <summary>
/// Opens the player's disc menu.
/// </summary>
public class openMyDiscsButton : MonoBehaviour
{
	public delegate void OpenMyDiscsButton();
	public static event OpenMyDiscsButton OnOpenMyDiscsButton;

	void OnClick()
	{
		if (OnOpenMyDiscsButton != null)
		{
			OnOpenMyDiscsButton();
		}
	}
}
