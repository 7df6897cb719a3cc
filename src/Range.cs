using UnityEngine;
using System.Collections;

/// <summary>
/// The range's root: the state the menus branch on, the mode (driving or putting), the saved
/// tutorial flags and the player's skills.
/// </summary>
public class Range : MonoBehaviour
{
	public enum State
	{
		Valikko,
		Rangevalikko,
		Peli,
		Kierros,
		Tulos,
		Kierrostulos,
		Ohje
	}

	public State state = State.Rangevalikko;
	public bool putt;
	public bool mirror;
	public bool handTutorialDone;
	public bool tutorialDone;
	public bool puttTutorialDone;

	[SerializeField]
	private Rangevalikot valikot;
	[SerializeField]
	private Rangekiekot kiekot;
	[SerializeField]
	private RangeThrowControl thrower;

	void OnEnable()
	{
		Rangevalikot.OnRestart += Restart;
	}

	void OnDisable()
	{
		Rangevalikot.OnRestart -= Restart;
	}

	void Start()
	{
		// The keys are the ones Rangevalikot saves when a tutorial is done.
		if (ES2.Exists("handtutorialdone"))
		{
			handTutorialDone = ES2.Load<bool>("handtutorialdone");
		}
		if (ES2.Exists("tutorialdone"))
		{
			tutorialDone = ES2.Load<bool>("tutorialdone");
		}
		if (ES2.Exists("putt_tutorialdone"))
		{
			puttTutorialDone = ES2.Load<bool>("putt_tutorialdone");
		}

		LoadSkill("power", valikot.powerPalkki);
		LoadSkill("technique", valikot.techniquePalkki);
		LoadSkill("putting", valikot.puttingPalkki);
	}

	void LoadSkill(string skill, UIProgressBar palkki)
	{
		if (ES2.Exists("range" + skill))
		{
			palkki.value = ES2.Load<float>("range" + skill);
		}
	}

	/// <summary>
	/// "putting" opens the putting range; any other name opens the driving range.
	/// </summary>
	public void OpenRange(string rangenimi)
	{
		putt = rangenimi == "putting";
		state = State.Peli;

		valikot.LoadHole();
		kiekot.drawUiOmatKiekot();
		kiekot.DiscToThrow();
		valikot.OpenHole();
	}

	/// <summary>
	/// Moves "power", "technique" or "putting" up ("plus") or down ("minus") by 0.1 within 0..1,
	/// shows it on its bar and saves it under "range" + skill.
	/// </summary>
	public void UpdateSkill(string skill, string plusminus)
	{
		UIProgressBar palkki;
		if (skill == "power")
		{
			palkki = valikot.powerPalkki;
		}
		else if (skill == "technique")
		{
			palkki = valikot.techniquePalkki;
		}
		else if (skill == "putting")
		{
			palkki = valikot.puttingPalkki;
		}
		else
		{
			return;
		}

		if (plusminus == "plus")
		{
			palkki.value = Mathf.Clamp01(palkki.value + 0.1f);
		}
		else if (plusminus == "minus")
		{
			palkki.value = Mathf.Clamp01(palkki.value - 0.1f);
		}

		ES2.Save(palkki.value, "range" + skill);
	}

	/// <summary>
	/// The restart from the options: the thrown discs are collected, the bag refilled and the HUD
	/// brought back. The player is switched off and on as BackToMenu does, which puts the disc
	/// back in hand.
	/// </summary>
	IEnumerator Restart(int ratanumero, int vaylanumero)
	{
		valikot.LoadHole();

		thrower.gameObject.SetActive(false);
		thrower.gameObject.SetActive(true);

		kiekot.KiekotKateen();
		kiekot.drawUiOmatKiekot();
		kiekot.DiscToThrow();
		valikot.RestartHole();
		yield return null;
	}
}
