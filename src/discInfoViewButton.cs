using UnityEngine;

/// <summary>
/// Opens the info view of the shop disc whose tile this button sits on. Rangekiekot sets uipanel
/// to the shop list the tile is in.
/// </summary>
public class discInfoViewButton : MonoBehaviour
{
	public delegate void DiscInfoView(string nimi);
	public static event DiscInfoView OnDiscInfoViewButton;

	public UIPanel uipanel;

	void OnClick()
	{
		if (OnDiscInfoViewButton != null)
		{
			OnDiscInfoViewButton(transform.parent.name);
		}
	}
}
