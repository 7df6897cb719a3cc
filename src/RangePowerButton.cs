/*
 * While the powerUp or powerDown button is held, moves the aim target along its local z at 25
 * units per second, between 10 and the thrower's maximum. Each physics step also resizes the aim
 * projector and calls the thrower's PowerButton. Releasing stores the truncated z in
 * thrower.aimDistance.
 */
using UnityEngine;

public class RangePowerButton : MonoBehaviour {
	public RangeThrowControl thrower;
	public Transform aimTarget;
	public Projector aimProjector;
	public Transform aimTargetUi;
	private UnitHUD unithud;
	private Transform kuva;
	private float kuvascale;

	bool powerUpPressed;
	bool powerDownPressed;

	void OnPress(bool pressed)
	{
		if (pressed == true) {
			// The direction depends on the GameObject name; any other name leaves both flags
			// false.
			if (this.name == "powerUp") {
				powerUpPressed = true;
				powerDownPressed = false;
			} else if (this.name == "powerDown") {
				powerDownPressed = true;
				powerUpPressed = false;
			}
		} else if (pressed == false) {
			powerUpPressed = false;
			powerDownPressed = false;
			// The cast truncates, so z = 42.8 becomes 42.
			thrower.aimDistance = (int)aimTarget.localPosition.z;
		}
	}
	void FixedUpdate()
	{
		if (powerUpPressed == true) {
			if ((int)aimTarget.localPosition.z >= thrower.aimDistanceMaximum) {
				// The step is added before this check, so z can pass the maximum by one step
				// before snapping back.
				aimTarget.localPosition = new Vector3(0,0,thrower.aimDistanceMaximum);
			} else {
				aimTarget.localPosition = aimTarget.localPosition + new Vector3(0,0,25) * Time.fixedDeltaTime;
				// At z = 50 the size is 2.5 + 5 = 7.5.
				aimProjector.orthographicSize = 2.5f+(aimTarget.localPosition.z*0.1f);
				thrower.PowerButton();
			}
		} else if (powerDownPressed == true) {
			if ((int)aimTarget.localPosition.z <= 10) {
				aimTarget.localPosition = new Vector3(0,0,10);
			} else {
				aimTarget.localPosition = aimTarget.localPosition + new Vector3(0,0,-25) * Time.fixedDeltaTime;
				aimProjector.orthographicSize = 2.5f+(aimTarget.localPosition.z*0.1f);
				thrower.PowerButton();
			}
		}
	}
}
