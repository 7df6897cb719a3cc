using UnityEngine;
using System.Collections;

/// <summary>
/// The shop tile in the disc list: a press, a release and a click each have their own listener.
/// </summary>
public class discShopButton : MonoBehaviour
{
	public delegate void OpenDiscShopButtonDown();
	public static event OpenDiscShopButtonDown OnOpenDiscShopButtonDown;
	public delegate IEnumerator OpenDiscShopButtonUp();
	public static event OpenDiscShopButtonUp OnOpenDiscShopButtonUp;
	public delegate void OpenDiscShopButtonClick();
	public static event OpenDiscShopButtonClick OnOpenDiscShopButtonClick;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			if (OnOpenDiscShopButtonDown != null)
			{
				OnOpenDiscShopButtonDown();
			}
		}
		else if (OnOpenDiscShopButtonUp != null)
		{
			StartCoroutine(OnOpenDiscShopButtonUp());
		}
	}

	void OnClick()
	{
		if (OnOpenDiscShopButtonClick != null)
		{
			OnOpenDiscShopButtonClick();
		}
	}
}
