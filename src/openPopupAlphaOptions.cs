/*
 * Opens a popup panel by activating it and fading its alpha to 1 over 0.25 seconds with DOTween.
 * The paikka value decides whether the napit widget is hidden (Valikko) or shown (Peli).
 */
using UnityEngine;
using DG.Tweening;

public class openPopupAlphaOptions : MonoBehaviour {
	[SerializeField]
	private state paikka;
	[SerializeField]
	private UIPanel popupPanel;
	[SerializeField]
	private UIWidget napit;

	void OnClick()
	{
		if (paikka == state.Valikko) {
			NGUITools.SetActive(napit.cachedGameObject,false);
			NGUITools.SetActive(popupPanel.gameObject,true);
			// The fade starts from the panel's current alpha.
			DOTween.To(()=> popupPanel.alpha, x=> popupPanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		} else if (paikka == state.Peli) {
			NGUITools.SetActive(napit.cachedGameObject,true);
			NGUITools.SetActive(popupPanel.gameObject,true);
			DOTween.To(()=> popupPanel.alpha, x=> popupPanel.alpha = x, 1f, 0.25f).SetEase(Ease.OutSine);
		}
	}
	private enum state
	{
		Valikko,
		Peli
	}
}
