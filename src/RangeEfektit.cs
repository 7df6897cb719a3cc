/*
 * Shows a landing effect where a disc lands by subscribing to the static Rangekiekko events while
 * enabled. Each handler moves a preassigned effect object to the disc's position and then
 * activates it.
 */
using UnityEngine;

public class RangeEfektit : MonoBehaviour {
	[SerializeField]
	private GameObject leavesEffectLehtipuu;
	[SerializeField]
	private GameObject waterEffect;
	
	void OnEnable () 
	{
		Rangekiekko.OnDiscToLeaves += DiscToLeaves;
		Rangekiekko.OnDiscToWater += DiscToWater;
	}

	/// <summary>
	/// The events are static, so removing the handlers here stops them calling into a disabled
	/// component.
	/// </summary>
	void OnDisable()
	{	
		Rangekiekko.OnDiscToLeaves -= DiscToLeaves;
		Rangekiekko.OnDiscToWater -= DiscToWater;
	}

	void DiscToLeaves(Transform kiekkoTransform, string puu)
	{
		// Only the lehtipuu tree type gets an effect; other tree strings do nothing.
		if (puu == "lehtipuu") {
			leavesEffectLehtipuu.transform.position = kiekkoTransform.position;
			leavesEffectLehtipuu.SetActive (true);
		}
	}

   	void DiscToWater(Transform kiekkoTransform)
   	{
		waterEffect.transform.position = kiekkoTransform.position;
		waterEffect.SetActive (true);
	}
}
