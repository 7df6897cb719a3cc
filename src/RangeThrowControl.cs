using UnityEngine;
using System.Collections;

/// <summary>
/// The player's throw: the aim distance and the power it takes, the wind-up and release on the
/// throw area, the disc back in hand after each throw or putt, the handedness and the tutorial
/// mode in which the player's own presses are ignored.
/// </summary>
public class RangeThrowControl : MonoBehaviour
{
	public enum Handedness
	{
		Right,
		Left
	}

	public delegate void HoleComplete(int heitot, int tulos, string teksti, int tahdet);
	public static event HoleComplete OnHoleComplete;

	// Whole metres; RangePowerButton keeps the aim target between 10 and aimDistanceMaximum.
	public int aimDistance = 50;
	public int aimDistanceMaximum = 100;
	// Set by Rangekiekko from the disc in hand.
	public float optimalThrowPower;
	public AnimationCurve distanceAnimationCurve;

	public Handedness handedness;
	public bool angleAdjust;
	public UISlider angleAdjustSlider;
	public Animator animator;
	public UILabel tuuliUiLabel;

	[SerializeField]
	private Rangekiekko kiekko;
	[SerializeField]
	private Rangekiekot kiekot;
	[SerializeField]
	private Range peli;
	[SerializeField]
	private Transform aimTarget;

	// The launch angle above the horizon in degrees.
	[SerializeField]
	private float launchAngle = 10f;

	private Rigidbody kiekkoRigidbody;
	private float throwPower;
	private bool tutorial;
	private bool angleAdjustTutorial;
	private bool windUp;
	private bool discOut;

	void Awake()
	{
		kiekkoRigidbody = kiekko.GetComponent<Rigidbody>();
	}

	void Start()
	{
		if (ES2.Exists("handedness"))
		{
			handedness = (Handedness)ES2.Load<int>("handedness");
			ApplyHandedness();
		}
	}

	void OnEnable()
	{
		DiscToHand();
		tutorial = false;
		angleAdjustTutorial = false;
		windUp = false;
		animator.speed = 1;
		animator.SetBool("isThrowing", false);
		animator.SetBool("isPutting", false);
		animator.SetTrigger("isIdleThrow");
	}

	void Update()
	{
		if (angleAdjustTutorial)
		{
			kiekko.transform.localRotation = Quaternion.Euler(0f, 0f, Tilt());
		}
	}

	/// <summary>
	/// The disc sits in the hand at the tee with its physics off, its per-throw state cleared.
	/// </summary>
	void DiscToHand()
	{
		discOut = false;
		kiekkoRigidbody.isKinematic = true;
		kiekkoRigidbody.velocity = Vector3.zero;
		kiekkoRigidbody.angularVelocity = Vector3.zero;
		kiekko.enabled = false;
		kiekko.transform.localPosition = Vector3.zero;
		kiekko.transform.localRotation = Quaternion.Euler(0f, 0f, Tilt());
		kiekko.Reset();
	}

	float Tilt()
	{
		if (angleAdjust)
		{
			// The slider's middle throws flat; its ends tilt the disc 30 degrees either way.
			return (angleAdjustSlider.value - 0.5f) * 60f;
		}
		return 0f;
	}

	/// <summary>
	/// NGUI's press on the throw area: down winds up, up releases.
	/// </summary>
	void OnPress(bool pressed)
	{
		if (tutorial || discOut || (peli.state != Range.State.Peli && peli.state != Range.State.Kierros))
		{
			windUp = false;
			return;
		}

		if (pressed)
		{
			WindUp();
		}
		else if (windUp)
		{
			Release();
		}
	}

	void WindUp()
	{
		windUp = true;
		if (peli.putt)
		{
			animator.SetBool("isPutting", true);
		}
		else
		{
			animator.SetTrigger("throwStart");
			animator.SetBool("isThrowing", true);
		}
	}

	/// <summary>
	/// Sends the disc in hand toward the aim target at the power its distance takes.
	/// </summary>
	void Release()
	{
		windUp = false;
		if (discOut)
		{
			return;
		}
		discOut = true;

		animator.SetBool("isThrowing", false);
		animator.SetBool("isPutting", false);
		animator.SetTrigger("throwFollow");

		Vector3 suunta = aimTarget.position - kiekko.transform.position;
		suunta.y = 0f;
		float yaw = Mathf.Asin(Mathf.Clamp(suunta.normalized.x, -1f, 1f)) * Mathf.Rad2Deg;
		if (suunta.z < 0f)
		{
			yaw = 180f - yaw;
		}
		Quaternion heitto = Quaternion.Euler(-launchAngle, yaw, 0f);

		kiekko.putt = peli.putt;
		kiekko.transform.rotation = heitto * Quaternion.Euler(0f, 0f, Tilt());
		kiekkoRigidbody.isKinematic = false;
		kiekkoRigidbody.velocity = (heitto * Vector3.forward) * throwPower;
		kiekko.enabled = true;
		kiekko.StartCoroutine(kiekko.Failsafe());
	}

	/// <summary>
	/// The launch speed for the aim target's current distance.
	/// </summary>
	public void PowerButton()
	{
		throwPower = distanceAnimationCurve.Evaluate(aimTarget.localPosition.z);
	}

	/// <summary>
	/// After a disc swap: the longest whole-metre aim the disc's power reaches becomes the
	/// maximum, and the aim is pulled back within it.
	/// </summary>
	public void UpdateAimDistance()
	{
		int metrit = 10;
		while (metrit < 1000 && distanceAnimationCurve.Evaluate(metrit + 1) <= optimalThrowPower)
		{
			metrit++;
		}
		aimDistanceMaximum = metrit;

		if (aimTarget.localPosition.z > aimDistanceMaximum)
		{
			aimTarget.localPosition = new Vector3(0, 0, aimDistanceMaximum);
		}
		if (aimDistance > aimDistanceMaximum)
		{
			aimDistance = aimDistanceMaximum;
		}
		PowerButton();
	}

	/// <summary>
	/// A throw is over: a copy of the disc stays where it landed, the disc leaves the bag and the
	/// next one comes to hand.
	/// </summary>
	public IEnumerator NewThrow()
	{
		if (discOut)
		{
			LeaveCopy();
			NextDisc();
		}
		yield break;
	}

	/// <summary>
	/// A putt is over: the next unused pooled copy is shown where the disc ended (the driving
	/// range pools none, so a holed disc leaves a copy as a throw does), the disc leaves the bag
	/// and the next one comes to hand.
	/// </summary>
	public IEnumerator NewPutt()
	{
		if (discOut)
		{
			GameObject kuori = kiekot.kiekotPool.Find(g => g != null && !g.activeSelf);
			if (kuori != null)
			{
				kuori.transform.position = kiekko.transform.position;
				kuori.transform.rotation = kiekko.transform.rotation;
				kuori.SetActive(true);
			}
			else
			{
				LeaveCopy();
			}

			NextDisc();
		}
		yield break;
	}

	// A copy of the disc in its shell, where the disc is, under kiekot.rangekiekot and in the pool.
	void LeaveCopy()
	{
		GameObject kuori = (GameObject)Instantiate(Resources.Load("Prefabs/kiekko"));
		kuori.SetActive(true);
		GameObject malli = (GameObject)Instantiate(kiekko.kiekontiedot.gameObject);
		malli.transform.parent = kuori.transform;
		malli.transform.localPosition = Vector3.zero;
		malli.transform.localRotation = Quaternion.identity;
		kuori.transform.position = kiekko.transform.position;
		kuori.transform.rotation = kiekko.transform.rotation;
		kuori.transform.parent = kiekot.rangekiekot;
		kiekot.kiekotPool.Add(kuori);
	}

	void NextDisc()
	{
		kiekot.NewThrow();
		DiscToHand();
		kiekot.DiscToThrow();
	}

	public void HandednessButtonClick()
	{
		ApplyHandedness();
		ES2.Save((int)handedness, "handedness");
	}

	void ApplyHandedness()
	{
		peli.mirror = handedness == Handedness.Left;
		kiekko.mirror = peli.mirror;
	}

	public void TutorialStart()
	{
		tutorial = true;
	}

	public void AimTutorialStart()
	{
		tutorial = true;
	}

	public void AimTutorialStop()
	{
		tutorial = false;
	}

	public void ThrowTutorialStart()
	{
		tutorial = true;
	}

	public void ThrowTutorialStop()
	{
		tutorial = false;
	}

	public void PuttTutorialStop()
	{
		tutorial = false;
	}

	public void ThrowTutorialThrowStart()
	{
		animator.SetBool("isThrowing", true);
	}

	public void PuttTutorialPuttStart()
	{
		animator.SetBool("isPutting", true);
	}

	public void ThrowTutorialThrow()
	{
		Release();
	}

	public void PuttTutorialPutt()
	{
		Release();
	}

	public void StartAngleAdjustTutorial()
	{
		angleAdjustTutorial = true;
	}

	public void StopAngleAdjustTutorial()
	{
		angleAdjustTutorial = false;
	}
}
