using UnityEngine;

/// <summary>
/// Opens the info view of the disc whose tile this button sits on.
/// </summary>
public class discInfoButton : MonoBehaviour
{
	public delegate void DiscInfo(string nimi);
	public static event DiscInfo OnDiscInfoButton;

	void OnClick()
	{
		if (OnDiscInfoButton != null)
		{
			OnDiscInfoButton(transform.parent.name);
		}
	}
}
