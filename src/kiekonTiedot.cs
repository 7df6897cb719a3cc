using UnityEngine;

/// <summary>
/// The flight data of one disc model, on the root of each disc prefab. Rangekiekko reads it in
/// flight; Rangekiekot.UseDisc lowers turn and fade by the disc's wear.
/// </summary>
public class kiekonTiedot : MonoBehaviour
{
	// Launch speed in m/s that the thrower may reach with this disc.
	public float optimalThrowPower;
	// Aim distance in metres to launch speed in m/s.
	public AnimationCurve distanceAnimationCurve;
	// Angle of attack in degrees to lift, roll and drag factors.
	public AnimationCurve liftAnimationCurve;
	public AnimationCurve rollAnimationCurve;
	public AnimationCurve dragAnimationCurve;
	public float discGlideEffect;
	public float discTurnEffect;
	public float discFadeEffect;
	public float discDragSpeed;
	// The visible model, hidden while the disc is in water or out of bounds.
	public GameObject mesh;
}
