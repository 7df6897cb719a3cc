using UnityEngine;

/// <summary>
/// Takes the disc centred in the bag into hand.
/// </summary>
public class useDiscButton : MonoBehaviour
{
	public delegate void UseDiscButtonClick();
	public static event UseDiscButtonClick OnUseDiscButtonClick;

	void OnClick()
	{
		if (OnUseDiscButtonClick != null)
		{
			OnUseDiscButtonClick();
		}
	}
}
