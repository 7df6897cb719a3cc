/*
 * Simulates a thrown disc's flight on a Rigidbody and decides when to hand control back to the
 * thrower. Each FixedUpdate first refreshes the velocity values in DrawLine. While collided is
 * false, countPhysics then derives wind factors, lift, angle of attack, turn rate and drag from
 * the kiekonTiedot curves, and FixedUpdate rolls the disc and applies force in three speed bands.
 * Trigger and collision callbacks read tags to set the shared flags (collided, kori,
 * kiekkoKorissa, kiekkoMaassa, isOb, isObArea) and start thrower coroutines or this class's
 * NewThrow, which waits for the disc to settle before asking the thrower for the next throw or
 * putt. Reset must clear those flags, uusiHeitto above all, before NewThrow can run again.
 */
using System.Collections;
using UnityEngine;
using PigeonCoopToolkit.AllTheTags;

public class Rangekiekko : MonoBehaviour
{
    public delegate void DiscToLeaves(Transform pos, string puu);
    public delegate void DiscToWater(Transform pos);
    /// <summary>
    /// Static, so every instance shares them; OnTriggerEnter raises them on entering a lehtipuu
    /// tree or water, passing this disc's transform and, for leaves, the tag string.
    /// </summary>
    public static event DiscToLeaves OnDiscToLeaves;
    public static event DiscToWater OnDiscToWater;

    /// <summary>
    /// The new modifier hides the inherited Component members; these hold the components that Awake
    /// caches.
    /// </summary>
    new private Transform transform;
    new private Rigidbody rigidbody;
    new private Collider collider;
    [SerializeField]
    private LayerMask oblayermask;

    public kiekonTiedot kiekontiedot;
    [SerializeField]
    private Rangekiekot kiekot;
    public bool mirror;
    public bool putt;
    /// <summary>
    /// Fixed factor 0.5 · p · S, set in Awake (about 0.0229 with its values); qS scales it by the
    /// square of the speed.
    /// </summary>
    float discArea;
    float p;
    float S;
    float qS;
    float discDragSpeed;
    float timeNow;
    float startTime;
    float nextActionTime;
    int i;
    TrailRenderer trail;

    float yAngle;
    /// <summary>
    /// Signed angle in degrees between the disc's forward and its velocity, negative when cross.x
    /// &lt; 0; it indexes the lift, roll and drag curves.
    /// </summary>
    float aoa;
    float gravityAngle;
    int noseAnglePlusMinus;
    float pitchAngle;
    float tempNoseAngle;
    int tempNoseAnglePlusMinus;
    float speedMg;
    float discRotation;
    float liftCoefficient;
    float liftAir;
    float liftAmount;
    float rollAngle;
    /// <summary>
    /// World-space wind; each step converts it to local space, and only its local z and x feed the
    /// wind factors.
    /// </summary>
    public Vector3 wind;
    private Vector3 localWind;
    float windEffectLift;
    float windEffectDrag;
    float windEffectFade;
    float speedWind;
    float rotateX;
    float rotateY;
    float rotateZ;
    float nollaRotationX;
    float nollaRotationY;
    /// <summary>
    /// While true, FixedUpdate skips countPhysics and every flight force, and DrawLine alone keeps
    /// speedMg current.
    /// </summary>
    bool collided;
    bool rollMode;
    RaycastHit ray = new RaycastHit();

    Vector3 startPosition = new Vector3(0f, 0f, 0f);
    Vector3 oldPosition = new Vector3(0f, 0f, 0f);
    Vector3 direction = new Vector3(0f, 0f, 0f);
    Vector3 cross = new Vector3(0f, 0f, 0f);
    Vector3 speed = new Vector3(0f, 0f, 0f);
    Vector3 localSpeed = new Vector3(0f, 0f, 0f);
    Quaternion speedDirection = new Quaternion(0f, 0f, 0f, 0f);
    Vector3 speedLift = new Vector3(0f, 0f, 0f);
    Vector3 liftDirection = new Vector3(0f, 0f, 0f);
    Vector3 lift = new Vector3(0f, 0f, 0f);
    Vector3 localLift = new Vector3(0f, 0f, 0f);
    Vector3 liftVector = new Vector3(0f, 0f, 0f);
    Vector3 localForward = new Vector3(0f, 0f, 0f);
    Vector3 targetPos = new Vector3(0f, 0f, 0f);
    Vector3 localLiftDirection = new Vector3(0f, 0f, 0f);
    Vector3 localSpeedLift = new Vector3(0f, 0f, 0f);
    
    public bool isObArea;
    public bool isOb;
    private bool isInLeaves;
    private bool isInNet;
    float timer;
    float secondsTouched;
    float secondsInBasket;
    public RangeThrowControl thrower;

    float angle;
    public GameObject rollerCollider;

    /// <summary>
    /// Set once the disc counts as held in a kori trigger; it blocks a second NewPutt there, the
    /// tip-over nudge in FixedUpdate and the tag sounds in OnCollisionEnter.
    /// </summary>
    bool kori;
    /// <summary>
    /// True while the disc is inside a kori trigger; NewThrow keeps polling as long as it is set.
    /// </summary>
    bool kiekkoKorissa;
    /// <summary>
    /// Set on rata ground contact; while false, a later rata contact still counts as the landing
    /// even after collided is already set.
    /// </summary>
    bool kiekkoMaassa;
    bool uusiHeitto;

    AudioClip chainHit;

    public Material roll;
    private float rollerRotation;

    /// <summary>
    /// countPhysics copies the wind factors here before clamping them, and _float1 receives the
    /// final discRotation.
    /// </summary>
    [HideInInspector]
    public float _windEffectLift;
    [HideInInspector]
    public float _windEffectDrag;
    [HideInInspector]
    public float _float1;
    [HideInInspector]
    public float _float2;
    [HideInInspector]
    public float _float3;
    [HideInInspector]
    public float _float4;
    [HideInInspector]
    public float _float5;

    /// <summary>
    /// Requires a kiekonTiedot among the children and thrower assigned in the inspector, because
    /// both are read before anything else.
    /// </summary>
    void Awake()
    {
        transform = GetComponent<Transform>();
        rigidbody = GetComponent<Rigidbody>();
        collider = GetComponent<Collider>();
        kiekontiedot = GetComponentInChildren<kiekonTiedot>();
        thrower.optimalThrowPower = kiekontiedot.optimalThrowPower;
        thrower.distanceAnimationCurve = kiekontiedot.distanceAnimationCurve;

        p = 1.225f;
        S = 0.037325f;
        // With these values discArea = 0.5 · 1.225 · 0.037325 ≈ 0.02286.
        discArea = (0.5f * p * S);
        aoa = 0.5f;

        trail = GetComponentInChildren<TrailRenderer>();

        i = 0;
        startTime = Time.time;
        startPosition = transform.position;
        oldPosition = transform.position;
        rollerCollider.SetActive(false);
        nollaRotationX = transform.localEulerAngles.x;
        nollaRotationY = transform.localEulerAngles.y;

        angle = 0f;
        transform.Rotate(0f, 0f, angle);
        rotateX = transform.localRotation.x / 5f;
        rotateZ = 0f;
        chainHit = (AudioClip)Resources.Load("Sounds/chainHit");
        
        liftDirection = Quaternion.AngleAxis(-90f, transform.right) * speedLift.normalized;
        
        // This first pass uses whatever wind the inspector set, so drag and lift are ready before
        // the first step; wind is then zeroed until another script writes it.
        countPhysics();
        
        wind = new Vector3(0, 0, 0);
    }

    void FixedUpdate()
    {
        // Runs even after a collision, so speedMg stays fresh for the settling branch below, for
        // OnTriggerStay and for the NewThrow polling loops.
        DrawLine();

        if (!collided)
        {
            countPhysics();

            // Roll per step is discRotation · |lift| · speedMg · 0.1 degrees about forward, with
            // the sign flipped for mirror; for example, 0.05 · 2 · 20 · 0.1 = 0.2°.
            if(mirror)
            {
                transform.RotateAround(transform.position, transform.forward, -discRotation * lift.magnitude * speedMg * 0.1f);
            }
            else
            {
                transform.RotateAround(transform.position, transform.forward, discRotation * lift.magnitude * speedMg * 0.1f);
            }
            
            // Drag grows with speed: above 17 it is speedMg³ · 0.000075 (0.6 at 20), from 10 to 17
            // it is speedMg² · 0.0005 (0.072 at 12), and below 10 it is speedMg³ · 0.00025 (0.128
            // at 8), each times windEffectDrag.
            if (speedMg > 17f)
            {
                rigidbody.AddForce(lift);
                rigidbody.AddForce(-speed * speedMg * speedMg * 0.000075f * windEffectDrag);
            }
            else if (speedMg < 10f)
            {
                // Only below 10 does the disc also pitch about -right, and there lift is
                // multiplied by windEffectLift a second time, since qS already contains it.
                transform.RotateAround(transform.position, -transform.right, discRotation * lift.magnitude * speedMg * 0.05f);
                rigidbody.AddForce(lift*windEffectLift);
                rigidbody.AddForce(-speed * speedMg * speedMg * 0.00025f * windEffectDrag);
            }
            else
            {
                rigidbody.AddForce(lift);
                rigidbody.AddForce(-speed * speedMg * 0.0005f * windEffectDrag);
            }
        }
        else if (!kori && speedMg < 0.5f)
        {
            // When the local z angle lies in 45–135 or 225–315, the disc turns 2.5° about forward
            // each step, the sign set by which half of the band it is in, until z leaves the band.
            if (transform.localEulerAngles.z >= 45f && transform.localEulerAngles.z <= 135f)
            {
                if (transform.localEulerAngles.z >= 90f)
                {
                    transform.RotateAround(transform.position, transform.forward, 2.5f);
                }
                else
                {
                    transform.RotateAround(transform.position, transform.forward, -2.5f);
                }
            }
            else if (transform.localEulerAngles.z >= 225f && transform.localEulerAngles.z <= 315f)
            {
                if (transform.localEulerAngles.z >= 270f)
                {
                    transform.RotateAround(transform.position, transform.forward, 2.5f);
                }
                else
                {
                    transform.RotateAround(transform.position, transform.forward, -2.5f);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes speed, the local vectors and qS; while the disc flies, countPhysics recomputes all
    /// of these in the same step.
    /// </summary>
    void DrawLine()
    {
        speed = rigidbody.velocity;
        speedMg = speed.magnitude;
        qS = discArea * speedMg * speedMg * kiekontiedot.discGlideEffect;
        localSpeed = transform.InverseTransformDirection(speed);
        localForward = transform.InverseTransformDirection(transform.forward);
        liftDirection = Quaternion.AngleAxis(-90f, transform.right) * (transform.forward + speed.normalized).normalized;
        localLiftDirection = transform.InverseTransformDirection(liftDirection);
        localWind = transform.InverseTransformDirection(wind);
}

    void Update()
    {
        // Each press starts a separate WindEffect run, so runs can overlap and their forces add
        // up.
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartCoroutine(WindEffect());
        }
    }

    /// <summary>
    /// Checks nothing for the first 10 s, then samples height every 5 s; while the disc stays below
    /// -10 it starts thrower.NewThrow again on every frame. The loop ends once the component is
    /// disabled.
    /// </summary>
    public IEnumerator Failsafe()
    {
        yield return new WaitForSeconds(10);
        while (enabled)
        {
            if (transform.position.y < -10f)
            {
                StartCoroutine(thrower.NewThrow());
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(5);
            }
        }
    }

    /// <summary>
    /// Adds force once per physics step and reads lift, windEffectLift and speed again each step,
    /// so the push follows the latest countPhysics values.
    /// </summary>
    IEnumerator WindEffect()
    {
        if (localWind.z < 0)
        {
            // With local wind from the front (z < 0), 100 steps of 2.5× lift, then a taper.
            for (int i = 0; i < 100; i++)
            {
                rigidbody.AddForce(lift * windEffectLift*2.5f);
                yield return new WaitForFixedUpdate();
            }
            for (int i = 0; i < 20; i++)
            {
                // The taper divides by i + 1, so it runs from 2.5× on the first step down to
                // 0.125× on the twentieth.
                rigidbody.AddForce(lift * windEffectLift*2.5f/(i + 1));
                yield return new WaitForFixedUpdate();
            }
        }
        else
        {
            // Otherwise, for 25 steps, half the lift pushes downward and a speed-scaled force acts
            // along the velocity.
            for (int i = 0; i < 25; i++)
            {
                rigidbody.AddForce(-lift * windEffectLift*0.5f);
                rigidbody.AddForce(speed * speedMg * 0.00025f * windEffectDrag);
                yield return new WaitForFixedUpdate();
            }
        }
    }

    /// <summary>
    /// Order matters: the wind factors feed qS, the first aoa sizes lift, lift bends the velocity
    /// into speedLift, and the second aoa from speedLift picks the turn rate and drag. The method
    /// also yaws the disc and overwrites rigidbody.drag.
    /// </summary>
    void countPhysics()
    {
        speed = rigidbody.velocity;
        speedMg = speed.magnitude;

        localSpeed = transform.InverseTransformDirection(speed);
        localForward = transform.InverseTransformDirection(transform.forward);
        localWind = transform.InverseTransformDirection(wind);

        // Read only by the rising discRotation term; for example, speedMg 25 with localWind.z 5
        // gives 20 and a -0.05 contribution.
        speedWind = speedMg - localWind.z;

        // Maps eulerAngles.z in [0, 360) to a signed roll with the sign reversed: z 350 gives 10,
        // z 10 gives -10.
        if (transform.eulerAngles.z > 180f)
        {
            rollAngle = (float)(360f - transform.eulerAngles.z);
        }
        else
        {
            rollAngle = (float)(-(transform.eulerAngles.z));
        }

        // Example: localWind.z -5, speedMg 20 and no side wind give 1 + 0.05 = 1.05; the clamp
        // then keeps the result within 0.75–1.25.
        windEffectLift = 1 + (localWind.z * (-0.0005f) * speedMg) + (rollAngle*(localWind.x*0.00005f)*speedMg);
        _windEffectLift = windEffectLift;

        if (windEffectLift > 1.25f)
        {
            windEffectLift = 1.25f;
        }
        else if(windEffectLift < 0.75f)
        {
            windEffectLift = 0.75f;
        }
        // The same example gives 1 + 0.2 = 1.2; the clamp keeps it within 0.5–1.25.
        windEffectDrag = 1 + (localWind.z * (-0.002f) * speedMg);
        _windEffectDrag = windEffectDrag;

        if (windEffectDrag < 0.5f)
        {
            windEffectDrag = 0.5f;
        }
        else if (windEffectDrag > 1.25f)
        {
            windEffectDrag = 1.25f;
        }
        qS = discArea * speedMg * speedMg * kiekontiedot.discGlideEffect;
        qS *= windEffectLift;

        // Below 45° of roll, lift is perpendicular to the velocity; beyond that, it is
        // perpendicular to the bisector of forward and velocity.
        if (Mathf.Abs(rollAngle) < 45f)
        {
            liftDirection = Quaternion.AngleAxis(-90f, transform.right) * (speed).normalized;
        }
        else
        {
            liftDirection = Quaternion.AngleAxis(-90f, transform.right) * (transform.forward + speed.normalized).normalized;
        }
        localLiftDirection = transform.InverseTransformDirection(liftDirection);

        // Vector3.Angle returns 0–180, so the sign from cross.x makes aoa range over -180 to 180.
        aoa = Vector3.Angle((localForward).normalized, localSpeed);
        cross = Vector3.Cross(localForward, localSpeed);
        if (cross.x < 0)
        {
            aoa = -aoa;
        }

        // The three negations in the else branch multiply out to one, so both branches scale
        // whichever of ±liftDirection points upward by qS · curve(aoa).
        if (liftDirection.y > 0f)
        {
            localLift = localLiftDirection * (qS* kiekontiedot.liftAnimationCurve.Evaluate(aoa));
            lift = liftDirection * qS * kiekontiedot.liftAnimationCurve.Evaluate(aoa);
        }
        else
        {
            localLift = (-localLiftDirection) * (-qS * -kiekontiedot.liftAnimationCurve.Evaluate(aoa));
            lift = -liftDirection * (-qS) * -kiekontiedot.liftAnimationCurve.Evaluate(aoa);
        }
        // Lift shrinks linearly with tilt from world up: 45° keeps 0.75 of it, and upside-down
        // (180°) keeps none.
        gravityAngle = Vector3.Angle(transform.up, Vector3.up);
        lift = lift - (lift * gravityAngle / 180);
        localLift = localLift - (localLift * gravityAngle / 180);

        // Unless the disc is falling faster than 0.25, the vertical part of lift is added to the
        // velocity for the second aoa; lift.y is then raised by 1.25 in both branches, after
        // speedLift has used the smaller value.
        if (speed.y > -0.25f)
        {
            localSpeedLift = new Vector3(localSpeed.x, localSpeed.y + lift.y, speed.z);
            speedLift = new Vector3(speed.x, speed.y + lift.y, speed.z);
            lift = new Vector3(lift.x, lift.y * 1.25f, lift.z);
        }
        else
        {
            speedLift = new Vector3(speed.x, speed.y, speed.z);
            lift = new Vector3(lift.x, lift.y * 1.25f, lift.z);
        }
        localSpeed = transform.InverseTransformDirection(speedLift);
        aoa = Vector3.Angle((localForward).normalized, localSpeed);
        cross = Vector3.Cross(localForward, localSpeed);
        if (cross.x < 0)
        {
            aoa = -aoa;
        }
        // While rising, turn and wind terms set the rate; turn is divided by windEffectLift, so a
        // stronger lift factor weakens it.
        if (speed.y > 0f)
        {
            discRotation = kiekontiedot.rollAnimationCurve.Evaluate(aoa) + (-0.0025f * speedWind) + ((kiekontiedot.discTurnEffect * 0.5f)/windEffectLift);
        }
        else
        {
            // Below 15 the block underneath always replaces this value, so this division by
            // speedMg² only takes effect at 15 or more.
            discRotation = kiekontiedot.rollAnimationCurve.Evaluate(aoa) + kiekontiedot.discFadeEffect / (speedMg * speedMg);
        }

        // Below 15 m/s this replaces the value set above with a stronger fade. For example, at 10
        // m/s it is fade · 3.5 / 100 = 0.035 · fade, and below 8 m/s the multiplier is 7.5 (the
        // divisor is kept at least 0.0001, so a disc at rest gets a finite value).
        if (speedMg < 8f)
        {
            discRotation = kiekontiedot.rollAnimationCurve.Evaluate(aoa) + kiekontiedot.discFadeEffect * 7.5f / Mathf.Max(speedMg * speedMg, 0.0001f);
        }
        else if (speedMg < 15)
        {
            discRotation = kiekontiedot.rollAnimationCurve.Evaluate(aoa) + kiekontiedot.discFadeEffect * 3.5f / (speedMg * speedMg);
        }
        _float1 = discRotation;

        // The y part of the cross product of two unit vectors lies within [-1, 1], so Asin is
        // defined; a zero speedLift gives 0 and no yaw.
        yAngle = Mathf.Asin(Vector3.Cross(speedLift.normalized, -transform.forward).y) * Mathf.Rad2Deg;
        transform.RotateAround(transform.position, transform.up, yAngle);

        // The drag set here is overwritten on every step in flight, so the drag of 1 from
        // OnCollisionEnter only holds while collided stops countPhysics.
        rigidbody.drag = (kiekontiedot.dragAnimationCurve.Evaluate(aoa))*kiekontiedot.discDragSpeed;
    }

    /// <summary>
    /// Waiting until the end of the frame means the lookup sees the children as they are after this
    /// frame's changes; it then copies the same thrower settings as Awake and updates the aim.
    /// </summary>
    public IEnumerator uusiKiekko()
    {
        yield return new WaitForEndOfFrame();
        kiekontiedot = GetComponentInChildren<kiekonTiedot>();
        thrower.optimalThrowPower = kiekontiedot.optimalThrowPower;
        thrower.distanceAnimationCurve = kiekontiedot.distanceAnimationCurve;
        thrower.UpdateAimDistance();
    }

    /// <summary>
    /// The order of tag checks decides which branch wins. Every trigger not tagged kori must have a
    /// parent transform, since its parent's tags are read.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (!enabled)
        {
            return;
        }

        if (collider.gameObject.HasTag("kori"))
        {
            collided = true;
            kiekkoKorissa = true;
            secondsInBasket = 0;
        }
        else if (collider.transform.parent.gameObject.HasTag("puu"))
        {
            if (!isInLeaves)
            {
                if (collider.transform.parent.gameObject.HasTag("lehtipuu"))
                {
                    isInLeaves = true;
                    MasterAudio.PlaySound3DAtTransformAndForget("bushhit", collider.transform);
                    OnDiscToLeaves(transform, "lehtipuu");
                    StartCoroutine(OnLeavesStay());
                }
            }
        }
        else if (collider.transform.parent.gameObject.HasTag("verkko"))
        {
            // isInNet is cleared only in Reset, so the disc is stopped in the net at most once per
            // throw.
            if (!isInNet)
            {
                isInNet = true;
                rigidbody.AddForce(-speed);
                rigidbody.velocity = new Vector3(0f, 0f, 0f);
                collided = true;
                kiekkoMaassa = false;
            }
        }
        else if (collider.gameObject.HasTag("obarea"))
        {
            isObArea = true;
        }
        else if (collider.gameObject.HasTag("ob"))
        {
            // ob and water hide the mesh and start thrower.NewThrow at once; isOb blocks a repeat
            // until the disc exits again.
            if (!isOb)
            {
                kiekontiedot.mesh.SetActive(false);
                isOb = true;
                StartCoroutine(thrower.NewThrow());
            }
        }
        else if (collider.gameObject.HasTag("water"))
        {
            if (!isOb)
            {
                OnDiscToWater(transform);
                kiekontiedot.mesh.SetActive(false);
                isOb = true;
                StartCoroutine(thrower.NewThrow());
            }
        }
    }
    private void OnTriggerStay(Collider collider)
    {
        if (!enabled)
        {
            return;
        }

        if (collider.gameObject.HasTag("kori"))
        {
            // With a 0.02 s fixed step, each call adds 0.002, so reaching 0.5 takes 250 calls,
            // about 5 s, unless speedMg is exactly 0 sooner.
            secondsInBasket += 0.1f * Time.fixedDeltaTime;
            if (!kori)
            {
                if (speedMg == 0f || secondsInBasket >= 0.5f)
                {
                    // Runs once per throw because kori stays set until Reset.
                    kiekot.Wear(1);
                    collided = true;
                    kori = true;
                    StartCoroutine(thrower.NewPutt());
                }
            }

        }
    }

    private IEnumerator OnLeavesStay()
    {
        // Brakes the disc against its velocity every second physics step; timer counts physics
        // time, so the braking stops after about 1 s or when isInLeaves clears.
        timer = 0f;
        while (isInLeaves && timer < 1f)
        {
            rigidbody.AddForce(-speed * Random.Range(0.8f, 1.0f));
            yield return new WaitForFixedUpdate();
            yield return new WaitForFixedUpdate();
            timer += 2f * Time.fixedDeltaTime;
        }
    }

    private IEnumerator OnNetStay()
    {
        rigidbody.AddForce(-speed);
        yield return new WaitForFixedUpdate();
        rigidbody.AddForce(new Vector3(-speed.x, 0f, -speed.z));
        yield return new WaitForFixedUpdate();
        collided = true;
        rigidbody.AddForce(new Vector3(-speed.x, 0f, -speed.z));
    }

    /// <summary>
    /// The exit checks form two separate chains, so ob, water and obarea are checked whatever the
    /// first chain matched.
    /// </summary>
    private void OnTriggerExit(Collider collider)
    {
        if (!enabled)
        {
            return;
        }

        if (collider.gameObject.HasTag("kori"))
        {
            // Leaving a kori trigger clears collided, which resumes flight forces in FixedUpdate.
            kiekkoKorissa = false;
            collided = false;
        }
        else if (collider.transform.parent.gameObject.HasTag("puu"))
        {
            isInLeaves = false;
        }
        if (collider.gameObject.HasTag("ob"))
        {
            isOb = false;
        }
        else if (collider.gameObject.HasTag("water"))
        {
            isOb = false;
            kiekontiedot.mesh.SetActive(true);
        }
        if (collider.gameObject.HasTag("obarea"))
        {
            isObArea = false;
        }
    }

    /// <summary>
    /// The first branch handles the first hit of a throw; a rata contact that comes after a verkko,
    /// ylarauta or kori stop still counts once as the landing through the kiekkoMaassa check.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (!collided)
        {
            if (collision.transform.parent.gameObject.HasTag("rata"))
            {
                kiekot.Wear(1);
                Debug.Log("rata collision enter");
                collided = true;
                kiekkoMaassa = true;
                rigidbody.drag = 1f;
                Debug.Log("heiton pituus:" + Vector3.Distance(transform.position, thrower.transform.position).ToString("0.00"));
                // A second start here is harmless, since uusiHeitto makes NewThrow return at once.
                StartCoroutine(NewThrow());
            }
            else if (collision.transform.parent.gameObject.HasTag("ylarauta"))
            {
                Debug.Log("ylärauta collision enter");
                collided = true;
                kiekkoMaassa = false;
                StartCoroutine(NewThrow());
            }
        }
        else if (!kiekkoMaassa && collision.transform.parent.gameObject.HasTag("rata"))
        {
            kiekot.Wear(1);
            Debug.Log("rata collision enter");
            collided = true;
            kiekkoMaassa = true;
            rigidbody.drag = 1f;
            Debug.Log("heiton pituus:" + Vector3.Distance(transform.position, thrower.transform.position).ToString("0.00"));
            StartCoroutine(NewThrow());
        }

        secondsTouched = 0;
        // While the disc isn't held in kori, the parent's tag picks a sound, and verkko and
        // ylarauta also stop flight.
        if (!kori)
        {
            if (collision.transform.parent.gameObject.HasTag("verkko"))
            {
                Debug.Log("verkko");
                collided = true;
                kiekkoMaassa = false;
            }
            else if (collision.transform.parent.gameObject.HasTag("alarauta"))
            {
                MasterAudio.PlaySound3DAtTransformAndForget("alarauta", collision.transform);
            }
            else if (collision.transform.parent.gameObject.HasTag("pallo"))
            {
                MasterAudio.PlaySound3DAtTransformAndForget("puu01", collision.transform);
            }
            else if (collision.transform.parent.gameObject.HasTag("ylarauta"))
            {
                collided = true;
                kiekkoMaassa = false;
                MasterAudio.PlaySound3DAtTransformAndForget("ylarauta", collision.transform);
            }
            else if (collision.transform.parent.gameObject.HasTag("ketjut"))
            {
                kiekkoMaassa = false;
                MasterAudio.PlaySound3DAtTransformAndForget("ketjut", collision.transform);
            }
            else if (collision.transform.parent.gameObject.HasTag("pohja"))
            {
                MasterAudio.PlaySound3DAtTransformAndForget("pohja", collision.transform);
            }
            else if (collision.transform.parent.gameObject.HasTag("putki"))
            {

            }
            else if (collision.transform.parent.gameObject.HasTag("puu"))
            {
                // Wear follows the truncated speed: 12.7 gives 12.
                kiekot.Wear((int)speedMg);
                MasterAudio.PlaySound3DAtTransformAndForget("puu01", collision.transform);
                rigidbody.angularVelocity = new Vector3(0f,0f,0f);
            }
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (rollMode)
        {
            rollerCollider.SetActive(true);
            roll.color = Color.red;
            if (transform.eulerAngles.z < 210f || transform.eulerAngles.z > 330f)
            {
                rigidbody.angularDrag = 0.5f;
                rollMode = false;
                roll.color = Color.yellow;
                rollerCollider.SetActive(false);
            }
        }
        else
        {
            rollerCollider.SetActive(false);
        }
    }

    /// <summary>
    /// A putt polls every 0.1 s. A throw first waits 1 s, then polls every 0.5 s. Both wait until
    /// the disc is almost still and out of the basket trigger. It runs once a throw: a ground
    /// contact after a rim hit, which has started it already, starts no second one.
    /// </summary>
    IEnumerator NewThrow()
    {
        // Only Reset clears uusiHeitto, so Reset must run before the next throw can end normally.
        if (uusiHeitto)
        {
            yield break;
        }
        uusiHeitto = true;
        if (putt)
        {
            while (speedMg > 0.1f || kiekkoKorissa)
            {
                yield return new WaitForSeconds(0.1f);
            }
            // Clearing collided lets flight physics run again for the disc at rest.
            collided = false;

            if (!kori)
            {
                // Sweeps a 0.21 radius sphere down from 100 above to the disc's height; finding
                // nothing on the oblayermask layers counts as being in the ob area.
                if (!Physics.SphereCast(new Vector3(transform.position.x, transform.position.y + 100, transform.position.z), 0.21f, Vector3.down, out ray, 100, oblayermask.value))
                {
                    isObArea = true;
                }
                // If isOb is set and isObArea is not, nothing is started here, since the ob or
                // water trigger already started thrower.NewThrow.
                if (!isOb && !isObArea)
                {
                    isObArea = false;
                    if (kiekkoMaassa)
                    {
                        StartCoroutine(thrower.NewPutt());
                    }
                    else
                    {
                        StartCoroutine(thrower.NewPutt());
                    }
                }
                else if (isObArea == true)
                {
                    isObArea = false;
                    StartCoroutine(thrower.NewPutt());
                }
            }
            else
            {
                StartCoroutine(thrower.NewPutt());
            }
            kiekkoMaassa = false;
        }
        else
        {
            // Same decision as the putt path, but it calls thrower.NewThrow and polls more slowly.
            yield return new WaitForSeconds(1f);
            while (speedMg > 0.1f || kiekkoKorissa)
            {
                yield return new WaitForSeconds(0.5f);
            }
            collided = false;

            if (!kori)
            {
                if (!Physics.SphereCast(new Vector3(transform.position.x, transform.position.y + 100, transform.position.z), 0.21f, Vector3.down, out ray, 100, oblayermask.value))
                {
                    isObArea = true;
                }
                if (!isOb && !isObArea)
                {
                    isObArea = false;
                    if (kiekkoMaassa)
                    {
                        StartCoroutine(thrower.NewThrow());
                    }
                    else
                    {
                        StartCoroutine(thrower.NewThrow());
                    }
                }
                else if (isObArea == true)
                {
                    isObArea = false;
                    StartCoroutine(thrower.NewThrow());
                }
            }
            else
            {
                StartCoroutine(thrower.NewThrow());
            }
            kiekkoMaassa = false;
        }
    }

    /// <summary>
    /// Does not clear kiekkoMaassa, isInLeaves or secondsInBasket; NewThrow clears kiekkoMaassa
    /// itself, and OnTriggerEnter resets secondsInBasket on the next kori entry.
    /// </summary>
    public void Reset()
    {
        kiekkoKorissa = false;
        kori = false;
        collided = false;
        uusiHeitto = false;
        isInNet = false;
        isObArea = false;
        isOb = false;
        kiekontiedot.mesh.SetActive(true);
    }
}
