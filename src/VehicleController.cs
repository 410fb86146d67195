/*
 * Runs the player's motorcycle. Update turns keyboard keys and InGameScript's on-screen button
 * flags into input fields, spends boost, and settles finishing and crashing. FixedUpdate turns
 * those fields into wheel and body torques and raycasts under each wheel to decide whether the
 * bike is airborne. Start fits the wheel, engine and boost models to the upgrade levels stored in
 * PlayerPrefsData and leaves the bike uncontrollable until StartRace or RespawnBlink runs. Stunts
 * run as coroutines that swap the bike model for a spinning stunt dummy and reward boost when they
 * complete.
 */
using System.Collections;
using UnityEngine;

public class VehicleController : MonoBehaviour
{
  private InGameScript inGameScript;
  private SoundEffects soundEffects;
  private PlayerPrefsData playerPrefsData;
  private TaskManager taskManager;
  /// <summary>
  /// Set to true by other scripts; Update handles it once, using crashed as the latch.
  /// </summary>
  public static bool crash;
  public static bool crashed;
  public static bool isReady;
  /// <summary>
  /// Static and shared: when false, Update ignores input and FixedUpdate applies no drive or
  /// rotation.
  /// </summary>
  public static bool isControllable = true;
  public Rigidbody body;
  public Rigidbody frontWheel;
  public Rigidbody rearWheel;
  private Transform wheelModelF;
  private Transform wheelModelR;
  public GameObject boostParticleParent;
  public GameObject shockF;
  public GameObject shockR;
  public GameObject smokeParent;
  /// <summary>
  /// Shared result of both wheel raycasts in FixedUpdate; each cast overwrites it.
  /// </summary>
  private RaycastHit hit;
  private bool onGround;
  /// <summary>
  /// Set by the wheel raycasts. When both wheels hit something, the front wheel's result wins
  /// because it is assigned last.
  /// </summary>
  private bool inAir;
  private bool rearHit;
  private bool frontHit;
  private bool inAir_Front;
  private bool inAir_Rear;
  private bool bAutoBoost;
  /// <summary>
  /// Armed when the body's z angle passes through 210–220 degrees, and cleared when a flip popup
  /// fires.
  /// </summary>
  private bool flip;
  private bool accelerate;
  private bool brake;
  private bool left;
  private bool right;
  private Transform tCameraTarget;
  private bool bLevelEnd;
  public int vehicleNum;
  /// <summary>
  /// Seconds of boost a full bar holds, taken from boostLevel by the boost upgrade level.
  /// </summary>
  private float boostMaxTimer;
  /// <summary>
  /// Remaining boost in seconds. It is static, so it carries over to the vehicle spawned on a
  /// respawn.
  /// </summary>
  private static float boostTimer;
  private static bool bRespawn;
  public Transform engineParent;
  public Transform boostParent;
  public GameObject stuntDummy;
  public GameObject dummyBoostParticleParent;
  public Transform dummyEngineParent;
  public Transform dummyBoostParent;
  private bool bStuntOn;
  public static bool bStuntCrash;
  public float speed;
  public float groundRotSpeed;
  public float airRotSpeed;
  /// <summary>
  /// 1.7 while boosting on the ground, otherwise 1. It scales wheel torque and the angular velocity
  /// cap.
  /// </summary>
  private float boostMultiplier;
  /// <summary>
  /// Indexed by boost upgrade level 0–3 to give boostMaxTimer.
  /// </summary>
  public float[] boostLevel;
  public int damage;
  /// <summary>
  /// Indexed by power upgrade level 0–3 to give speed, which sets both wheel torque and the top
  /// wheel spin.
  /// </summary>
  public float[] speedLevel;
  public GameObject[] wheelLevel_F;
  public GameObject[] wheelLevel_R;
  public GameObject[] dummyWheelLevel;

  /// <summary>
  /// These are defaults; Unity replaces public fields with the values serialized in the inspector.
  /// </summary>
  public VehicleController()
  {
    this.speed = 25f;
    this.groundRotSpeed = 110f;
    this.airRotSpeed = 20f;
    this.boostMultiplier = 1f;
    this.boostLevel = new float[4]
    {
      0.4f,
      0.6f,
      0.8f,
      1f
    };
    this.damage = 5;
    this.speedLevel = new float[4]
    {
      35f,
      37f,
      39f,
      41f
    };
    this.wheelLevel_F = new GameObject[4];
    this.wheelLevel_R = new GameObject[4];
    this.dummyWheelLevel = new GameObject[4];
  }

  private void Start()
  {
    this.inGameScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<InGameScript>();
    this.soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
    this.playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
    this.taskManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<TaskManager>();
    VehicleController.crash = false;
    VehicleController.crashed = false;
    this.tCameraTarget = this.body.transform.Find("CameraTarget");
    // Lets the bike pass through ragdoll bodies and other motorcycles instead of colliding with
    // them.
    Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Motorcycle"), LayerMask.NameToLayer("Ragdoll"));
    Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Motorcycle"), LayerMask.NameToLayer("Motorcycle"));
    this.frontWheel.maxAngularVelocity = this.rearWheel.maxAngularVelocity = this.speed;
    this.boostParticleParent.SetActive(false);
    this.dummyBoostParticleParent.SetActive(false);
    VehicleController.isControllable = false;
    // For example, boost level 2 gives 0.8 seconds of boost.
    this.boostMaxTimer = this.boostLevel[this.playerPrefsData.GetVehicleBoostLevel(this.vehicleNum)];
    // A respawned bike keeps the boost left in the static timer instead of refilling.
    if (!GlobalVars.bRespawn)
      VehicleController.boostTimer = this.boostMaxTimer;
    this.speed = this.speedLevel[this.playerPrefsData.GetVehiclePowerLevel(this.vehicleNum)];
    int wheelLevel = this.playerPrefsData.GetVehicleWheelLevel(this.vehicleNum);
    // Hides all four variants of each part. Every parent transform needs at least as many children
    // as wheelLevel_F has entries.
    for (int index = 0; index < this.wheelLevel_F.Length; ++index)
    {
      this.boostParent.GetChild(index).gameObject.SetActive(false);
      this.engineParent.GetChild(index).gameObject.SetActive(false);
      this.dummyBoostParent.GetChild(index).gameObject.SetActive(false);
      this.dummyEngineParent.GetChild(index).gameObject.SetActive(false);
      this.wheelLevel_F[index].SetActive(false);
      this.wheelLevel_R[index].SetActive(false);
      this.dummyWheelLevel[index].SetActive(false);
    }
    this.wheelLevel_F[wheelLevel].SetActive(true);
    this.wheelLevel_R[wheelLevel].SetActive(true);
    this.dummyWheelLevel[wheelLevel].SetActive(true);
    // The wheel rigidbodies from the inspector are replaced by those of the active wheel variant.
    // Its first child is the visual model that FixedUpdate spins.
    this.frontWheel = this.wheelLevel_F[wheelLevel].GetComponent<Rigidbody>();
    this.rearWheel = this.wheelLevel_R[wheelLevel].GetComponent<Rigidbody>();
    this.wheelModelF = this.frontWheel.transform.GetChild(0);
    this.wheelModelR = this.rearWheel.transform.GetChild(0);
    this.boostParent.GetChild(this.playerPrefsData.GetVehicleBoostLevel(this.vehicleNum)).gameObject.SetActive(true);
    this.engineParent.GetChild(this.playerPrefsData.GetVehiclePowerLevel(this.vehicleNum)).gameObject.SetActive(true);
    this.dummyBoostParent.GetChild(this.playerPrefsData.GetVehicleBoostLevel(this.vehicleNum)).gameObject.SetActive(true);
    this.dummyEngineParent.GetChild(this.playerPrefsData.GetVehiclePowerLevel(this.vehicleNum)).gameObject.SetActive(true);
    this.inGameScript.SetBoostBarValue(VehicleController.boostTimer / this.boostMaxTimer);
    // High drag holds the bike still before the start. StartRace and RespawnBlink drop it to 0.
    this.body.drag = 10f;
  }

  private void Update()
  {
    // Clearing isControllable inside this block makes the finish handling run only once.
    if (this.inGameScript.GetFinishStatus() && !this.inGameScript.bLevelFail && VehicleController.isControllable)
    {
      VehicleController.isControllable = false;
      // Lower drag lets the bike coast to a stop after the finish.
      this.body.drag = 5f;
      this.taskManager.SaveTasks();
      // Crush and long-jump modes ask LevelManager whether the level was won. A race is won by
      // finishing in the top three, so position 4 fails and sets iLevelMoney to 1. Clip 2 goes
      // with completion and clip 1 with failure.
      if (GlobalVars.bCrushCars)
      {
        if (GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelManager>().GetCrushWinStatus())
        {
          this.inGameScript.CheckStarConditions();
          this.inGameScript.DisplayLevelComplete();
          // The clip's volume is refreshed to the current sound setting before it plays.
          this.soundEffects.otherSounds[2].volume = SoundEffects.fSoundLevel;
          GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_OtherSounds(2);
        }
        else
        {
          GlobalVars.iLevelMoney = 1;
          this.inGameScript.DisplayLevelFailed();
          this.soundEffects.otherSounds[1].volume = SoundEffects.fSoundLevel;
          GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_OtherSounds(1);
        }
      }
      else if (GlobalVars.bLongJump)
      {
        if (GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelManager>().GetJumpWinStatus())
        {
          this.inGameScript.CheckStarConditions();
          this.inGameScript.DisplayLevelComplete();
          this.soundEffects.otherSounds[2].volume = SoundEffects.fSoundLevel;
          GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_OtherSounds(2);
        }
        else
        {
          GlobalVars.iLevelMoney = 1;
          this.inGameScript.DisplayLevelFailed();
          this.soundEffects.otherSounds[1].volume = SoundEffects.fSoundLevel;
          GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_OtherSounds(1);
        }
      }
      else if (GlobalVars.raceEndPos <= 3)
      {
        this.inGameScript.CheckStarConditions();
        this.inGameScript.DisplayLevelComplete();
        this.soundEffects.otherSounds[2].volume = SoundEffects.fSoundLevel;
        GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_OtherSounds(2);
      }
      else
      {
        GlobalVars.iLevelMoney = 1;
        this.inGameScript.DisplayLevelFailed();
        this.soundEffects.otherSounds[1].volume = SoundEffects.fSoundLevel;
        GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_OtherSounds(1);
      }
      this.soundEffects.Stop_BikeSounds(0);
      this.soundEffects.Stop_BikeSounds(3);
      this.soundEffects.Stop_BikeSounds(2);
    }
    if (VehicleController.isControllable)
    {
      // A stunt starts only when none is running and no stunt crash is in progress. All three
      // button flags are then cleared, so one press starts exactly one stunt.
      if (!this.bStuntOn && !VehicleController.bStuntCrash)
      {
        if (this.inGameScript.bStunt1 || Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.J) || Input.GetKeyDown(KeyCode.Z))
        {
          this.bStuntOn = true;
          this.StartCoroutine(this.PerformStunt(0));
          this.inGameScript.bStunt1 = this.inGameScript.bStunt2 = this.inGameScript.bStunt3 = false;
        }
        else if (this.inGameScript.bStunt2 || Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.K) || Input.GetKeyDown(KeyCode.X))
        {
          this.bStuntOn = true;
          this.StartCoroutine(this.PerformStunt(1));
          this.inGameScript.bStunt1 = this.inGameScript.bStunt2 = this.inGameScript.bStunt3 = false;
        }
        else if (this.inGameScript.bStunt3 || Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.L) || Input.GetKeyDown(KeyCode.C))
        {
          this.bStuntOn = true;
          this.StartCoroutine(this.PerformStunt(2));
          this.inGameScript.bStunt1 = this.inGameScript.bStunt2 = this.inGameScript.bStunt3 = false;
        }
      }
      // Held keys are polled every frame, so each flag stays true only while a key or on-screen
      // button stays down.
      if (this.inGameScript.bFlipFront || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        this.right = true;
      else
        this.right = false;
      if (this.inGameScript.bFlipBack || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        this.left = true;
      else
        this.left = false;
      if (this.inGameScript.bAccelerate || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        this.accelerate = true;
      else
        this.accelerate = false;
      if (this.inGameScript.bBrake || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        this.brake = true;
      else
        this.brake = false;
      // The && binds before ||, so auto boost works even with an empty timer, while manual boost
      // needs time left.
      if ((Input.GetKey(KeyCode.B) || Input.GetKey(KeyCode.Space) || this.inGameScript.bBoost) && VehicleController.boostTimer > 0.0f || this.bAutoBoost)
      {
        this.soundEffects.Play_BikeSounds(4);
        if (this.inAir_Front || this.inAir_Rear)
        {
          // In the air, boost pushes along the bike's forward axis tilted slightly downward. The
          // force is scaled by mass and by deltaTime / 0.012, so a 0.024 s frame pushes twice as
          // hard as a 0.012 s one.
          Vector3 force = (this.body.transform.right - new Vector3(0.0f, 0.3f, 0.0f)) * 10f * this.body.mass * (Time.deltaTime / 0.012f);
          this.body.AddForce(force);
          this.rearWheel.AddForce(force);
          this.frontWheel.AddForce(force);
          this.boostMultiplier = 1f;
        }
        else
          this.boostMultiplier = 1.7f;
        if (!this.boostParticleParent.activeSelf)
        {
          this.boostParticleParent.SetActive(true);
          this.dummyBoostParticleParent.SetActive(true);
        }
        // Auto boost does not spend the player's boost time.
        if (!this.bAutoBoost)
          VehicleController.boostTimer -= Time.deltaTime;
        this.inGameScript.SetBoostBarValue(VehicleController.boostTimer / this.boostMaxTimer);
      }
      else
      {
        // Decays from 1.7 back to 1 in about 0.35 seconds (0.7 / 2 per second).
        if (this.boostMultiplier > 1f)
          this.boostMultiplier -= Time.deltaTime * 2f;
        else
          this.boostMultiplier = 1f;
        if (this.boostParticleParent.activeSelf)
        {
          this.boostParticleParent.SetActive(false);
          this.dummyBoostParticleParent.SetActive(false);
          this.soundEffects.Stop_BikeSounds(4);
        }
      }
      // Euler z lies in 0–360. Once armed near 210–220, swinging past 320 fires popup 0 and coming
      // back below 30 fires popup 1.
      if (this.body.rotation.eulerAngles.z > 210f && this.body.rotation.eulerAngles.z < 220f)
        this.flip = true;
      if (this.body.rotation.eulerAngles.z > 320f && this.flip)
      {
        this.flip = false;
        this.inGameScript.ActivatePopup(0);
      }
      if (this.body.rotation.eulerAngles.z < 30f && this.flip)
      {
        this.flip = false;
        this.inGameScript.ActivatePopup(1);
      }
    }
    // The crashed latch makes this run once per crash. Freeing the constraints and destroying the
    // wheel joints lets the bike and wheels fall apart.
    if (VehicleController.crash && !VehicleController.crashed)
    {
      this.soundEffects.otherSounds[1].volume = SoundEffects.fSoundLevel;
      this.soundEffects.Play_OtherSounds(1);
      this.body.constraints = RigidbodyConstraints.None;
      this.frontWheel.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
      this.rearWheel.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
      VehicleController.isControllable = false;
      VehicleController.crashed = true;
      // A crash into the finish barrel, or after the level is complete, does not count as a
      // failure.
      if (!RiderTrigger.bFinishBarrel && !this.inGameScript.bLevelComplete)
        this.inGameScript.DisplayLevelFailed();
      Object.Destroy(this.rearWheel.GetComponent<ConfigurableJoint>());
      Object.Destroy(this.frontWheel.GetComponent<ConfigurableJoint>());
      this.soundEffects.Stop_BikeSounds(1);
      this.soundEffects.Stop_BikeSounds(3);
      this.soundEffects.Stop_BikeSounds(0);
    }
    // A stunt that ends in a stunt crash respawns the bike through DamageVehicle.
    if (this.bStuntOn && VehicleController.bStuntCrash)
    {
      this.bStuntOn = false;
      this.DamageVehicle();
    }
    // If control is lost mid-stunt, the stunt flag and any pending stunt buttons are cleared.
    if (!this.bStuntOn || VehicleController.isControllable)
      return;
    this.bStuntOn = false;
    this.inGameScript.bStunt1 = this.inGameScript.bStunt2 = this.inGameScript.bStunt3 = false;
  }

  private void FixedUpdate()
  {
    // The visual wheel models spin every physics step, even while control is off.
    this.wheelModelF.Rotate(this.frontWheel.angularVelocity);
    this.wheelModelR.Rotate(this.rearWheel.angularVelocity);
    if (!VehicleController.isControllable)
      return;
    if (this.accelerate)
    {
      this.rearWheel.drag = 0.0f;
      this.frontWheel.drag = 0.0f;
      // Negative z torque drives the bike forward. VelocityChange ignores mass. The cap is speed ×
      // boostMultiplier, for example 39 × 1.7 = 66.3 while boosting on the ground.
      this.rearWheel.AddTorque(0.0f, 0.0f, -this.speed * this.boostMultiplier, ForceMode.VelocityChange);
      this.frontWheel.AddTorque(0.0f, 0.0f, -this.speed * this.boostMultiplier, ForceMode.VelocityChange);
      this.frontWheel.maxAngularVelocity = this.rearWheel.maxAngularVelocity = this.speed * this.boostMultiplier;
      this.soundEffects.Play_BikeMove();
      this.soundEffects.Stop_BikeSounds(0);
    }
    else
      this.soundEffects.Play_BikeLeave();
    if (this.brake)
    {
      // Braking applies opposite torque. Because it runs after accelerate, its lower cap of speed
      // / boostMultiplier wins when both are held.
      this.rearWheel.AddTorque(0.0f, 0.0f, this.speed / this.boostMultiplier, ForceMode.VelocityChange);
      this.frontWheel.AddTorque(0.0f, 0.0f, this.speed / this.boostMultiplier, ForceMode.VelocityChange);
      this.frontWheel.maxAngularVelocity = this.rearWheel.maxAngularVelocity = this.speed / this.boostMultiplier;
      this.soundEffects.Play_BikeMove();
      this.soundEffects.Stop_BikeSounds(0);
    }
    // Left and right tip the body. On the ground, groundRotSpeed 110 at deltaTime 0.02 gives 44
    // units of torque. During a stunt crash the ground rate is used in the air too; otherwise
    // airRotSpeed applies.
    if (this.left)
    {
      if (!this.inAir)
        this.body.AddTorque(0.0f, 0.0f, this.groundRotSpeed * Time.deltaTime * 20f);
      else if (VehicleController.bStuntCrash)
        this.body.AddTorque(0.0f, 0.0f, this.groundRotSpeed * Time.deltaTime * 17f);
      else
        this.body.AddTorque(0.0f, 0.0f, this.airRotSpeed * Time.deltaTime * 20f);
    }
    else if (this.right)
    {
      if (!this.inAir)
        this.body.AddTorque(0.0f, 0.0f, -this.groundRotSpeed * Time.deltaTime * 21f);
      else if (VehicleController.bStuntCrash)
        this.body.AddTorque(0.0f, 0.0f, -this.groundRotSpeed * Time.deltaTime * 17f);
      else
        this.body.AddTorque(0.0f, 0.0f, -this.airRotSpeed * Time.deltaTime * 20f);
    }
    // While airborne, a small constant torque in the same direction as right input acts on the
    // body, growing with boostMultiplier.
    if (this.inAir)
      this.body.AddTorque(0.0f, 0.0f, -this.groundRotSpeed * Time.deltaTime * 0.2f * this.boostMultiplier);
    // Each cast runs along the body's down axis, one wheel half-height plus 0.1 below the wheel.
    // The listed tags count as air, so trigger volumes under a wheel do not ground the bike.
    if (Physics.Raycast(this.rearWheel.position, -this.body.transform.up, out this.hit, this.rearWheel.GetComponent<Collider>().bounds.extents.y + 0.1f))
    {
      string tag = this.hit.collider.tag;
      // The rear cast sets onGround outright; the front cast can only set it to true, so either
      // wheel on Ground counts.
      this.onGround = tag == "Ground";
      if (tag == "Star" || tag == "Checkpoint" || tag == "AIStatusChange" || tag == "BodyTrigger" || tag == "BG")
      {
        this.inAir = true;
        this.inAir_Rear = true;
      }
      else
      {
        this.inAir = false;
        this.inAir_Rear = false;
      }
      this.rearHit = true;
    }
    else
      this.rearHit = false;
    if (Physics.Raycast(this.frontWheel.position, -this.body.transform.up, out this.hit, this.frontWheel.GetComponent<Collider>().bounds.extents.y + 0.1f))
    {
      string tag = this.hit.collider.tag;
      if (tag == "Ground")
        this.onGround = true;
      if (tag == "Star" || tag == "Checkpoint" || tag == "AIStatusChange" || tag == "BodyTrigger" || tag == "BG")
      {
        this.inAir = true;
        this.inAir_Front = true;
      }
      else
      {
        this.inAir = false;
        this.inAir_Front = false;
      }
      this.frontHit = true;
    }
    else
      this.frontHit = false;
    // When neither wheel's cast hits anything, the bike is fully airborne.
    if (this.rearHit || this.frontHit)
      return;
    this.onGround = false;
    this.inAir = true;
    this.inAir_Front = true;
    this.inAir_Rear = true;
  }

  /// <summary>
  /// Each stunt turns the dummy one full turn: stunt 0 spins on y at 2.2 turns per second (about
  /// 0.45 s), stunt 1 on x at 1.6 turns per second, and stunt 2 on both axes at 1 turn per second
  /// until y reaches 360. A crash aborts the stunt with no reward. Rewards of 0.1, 0.2 or 0.3 boost
  /// are skipped after a stunt crash.
  /// </summary>
  private IEnumerator PerformStunt(int stuntNum)
  {
    this.StuntStart();
    Vector3 v = Vector3.zero;
    switch (stuntNum)
    {
      case 0:
        while (v.y < 360f)
        {
          v += new Vector3(0.0f, 360f * Time.deltaTime * 2.2f, 0.0f);
          this.stuntDummy.transform.localEulerAngles = v;
          if (VehicleController.crash || VehicleController.crashed)
          {
            this.StuntEnd();
            yield break;
          }
          yield return new WaitForEndOfFrame();
        }
        this.stuntDummy.transform.localEulerAngles = Vector3.zero;
        if (!VehicleController.bStuntCrash)
        {
          this.inGameScript.ActivatePopup(2);
          this.taskManager.IncrementTaskCounter(TaskList.Stunt1);
          this.IncrementBoost(0.1f);
          this.playerPrefsData.IncrementStuntsPerformed();
        }
        break;
      case 1:
        while (v.x < 360f)
        {
          v += new Vector3(360f * Time.deltaTime * 1.6f, 0.0f, 0.0f);
          this.stuntDummy.transform.localEulerAngles = v;
          if (VehicleController.crash || VehicleController.crashed)
          {
            this.StuntEnd();
            yield break;
          }
          yield return new WaitForEndOfFrame();
        }
        this.stuntDummy.transform.localEulerAngles = Vector3.zero;
        if (!VehicleController.bStuntCrash)
        {
          this.inGameScript.ActivatePopup(3);
          this.taskManager.IncrementTaskCounter(TaskList.Stunt2);
          this.IncrementBoost(0.2f);
          this.playerPrefsData.IncrementStuntsPerformed();
        }
        break;
      case 2:
        while (v.y < 360f)
        {
          v += new Vector3(360f * Time.deltaTime * 1f, 360f * Time.deltaTime * 1f, 0.0f);
          this.stuntDummy.transform.localEulerAngles = v;
          if (VehicleController.crash || VehicleController.crashed)
          {
            this.StuntEnd();
            yield break;
          }
          yield return new WaitForEndOfFrame();
        }
        this.stuntDummy.transform.localEulerAngles = Vector3.zero;
        if (!VehicleController.bStuntCrash)
        {
          this.inGameScript.ActivatePopup(4);
          this.taskManager.IncrementTaskCounter(TaskList.Stunt3);
          this.IncrementBoost(0.3f);
          this.playerPrefsData.IncrementStuntsPerformed();
        }
        break;
    }
    this.StuntEnd();
    yield return null;
  }

  /// <summary>
  /// Hides the real bike model, shocks, wheels, engine, boost and smoke, and shows the stunt dummy
  /// in their place. StuntEnd reverses every step and also clears bStuntOn.
  /// </summary>
  private void StuntStart()
  {
    this.body.transform.GetChild(0).gameObject.SetActive(false);
    this.shockF.SetActive(false);
    this.shockR.SetActive(false);
    this.wheelModelR.gameObject.SetActive(false);
    this.wheelModelF.gameObject.SetActive(false);
    this.engineParent.gameObject.SetActive(false);
    this.boostParent.gameObject.SetActive(false);
    this.smokeParent.SetActive(false);
    this.stuntDummy.SetActive(true);
  }

  private void StuntEnd()
  {
    this.bStuntOn = false;
    this.body.transform.GetChild(0).gameObject.SetActive(true);
    this.shockF.SetActive(true);
    this.shockR.SetActive(true);
    this.wheelModelR.gameObject.SetActive(true);
    this.wheelModelF.gameObject.SetActive(true);
    this.engineParent.gameObject.SetActive(true);
    this.boostParent.gameObject.SetActive(true);
    this.smokeParent.SetActive(true);
    this.stuntDummy.SetActive(false);
  }

  public void DamageVehicle()
  {
    LevelManager levelManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelManager>();
    // Respawns at the current x position, lifted 2 units for vehicles 0–2 and 0.4 units for the
    // rest, with z set to 0.
    if (this.vehicleNum < 3)
      levelManager.SetRespawn(new Vector3(this.body.transform.position.x, this.body.transform.position.y + 2f, 0.0f));
    else
      levelManager.SetRespawn(new Vector3(this.body.transform.position.x, this.body.transform.position.y + 0.4f, 0.0f));
    levelManager.RespawnLevel();
  }

  public void ResetBoost()
  {
    VehicleController.boostTimer = this.boostMaxTimer;
    this.inGameScript.SetBoostBarValue(1f);
  }

  public void BoostPicked()
  {
    // Adds boostMaxTimer / (vehicleNum + 2), clamped to a full bar. For example, vehicle 0 with
    // 0.8 s of boost gains 0.4 s.
    VehicleController.boostTimer += this.boostMaxTimer / (1 + (this.vehicleNum + 1));
    if (VehicleController.boostTimer > this.boostMaxTimer)
      VehicleController.boostTimer = this.boostMaxTimer;
    this.inGameScript.SetBoostBarValue(VehicleController.boostTimer / this.boostMaxTimer);
  }

  public void IncrementBoost(float value)
  {
    // Adds a fraction of a full bar, divided by vehicleNum + 1. For example, 0.3 on vehicle 0 with
    // 0.8 s of boost adds 0.24 s, and on vehicle 2 adds 0.08 s.
    VehicleController.boostTimer += value / (this.vehicleNum + 1) * this.boostMaxTimer;
    if (VehicleController.boostTimer > this.boostMaxTimer)
      VehicleController.boostTimer = this.boostMaxTimer;
    this.inGameScript.SetBoostBarValue(VehicleController.boostTimer / this.boostMaxTimer);
  }

  /// <summary>
  /// Boost stays on without spending time for the given duration, measured in frame deltaTime.
  /// </summary>
  public void ActivateAutoBoost(float duration)
  {
    this.StartCoroutine(this.AutoBoost(duration));
  }

  private IEnumerator AutoBoost(float duration)
  {
    this.bAutoBoost = true;
    float timer = duration;
    while (timer > 0.0f)
    {
      timer -= Time.deltaTime;
      yield return null;
    }
    this.bAutoBoost = false;
  }

  public void BoostMultiplier(int multiplier)
  {
    // Multiplies the capacity and refills the bar; repeated calls compound.
    this.boostMaxTimer *= multiplier;
    this.ResetBoost();
  }

  public void BlinkVehicle()
  {
    this.StartCoroutine(this.RespawnBlink());
  }

  /// <summary>
  /// Blinks the stunt dummy while the real model is hidden. Each toggle takes about 4 × deltaTime
  /// off the 1.5 s timer and waits 3 × deltaTime. Afterwards the bike is restored, control and zero
  /// drag are given back, and the magnet trigger is turned off unless the magnet powerup is active.
  /// </summary>
  private IEnumerator RespawnBlink()
  {
    yield return new WaitForEndOfFrame();
    this.StuntStart();
    float timer = 1.5f;
    while (timer > 0.0f)
    {
      this.stuntDummy.SetActive(!this.stuntDummy.activeSelf);
      timer -= Time.deltaTime * 4f;
      yield return new WaitForSeconds(Time.deltaTime * 3f);
    }
    this.StuntEnd();
    VehicleController.isControllable = true;
    this.body.drag = 0.0f;
    VehicleController.isReady = false;
    if (!GameObject.FindGameObjectWithTag("GameController").GetComponent<PowerupShop>().GetMagnetStatus())
      this.body.transform.Find("Events").Find("MagnetTrigger").gameObject.SetActive(false);
  }

  /// <summary>
  /// Hands control to the player, starts the AI bikes, and turns the magnet trigger off unless the
  /// magnet powerup is active.
  /// </summary>
  public void StartRace()
  {
    VehicleController.isControllable = true;
    GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelManager>().StartAIVehicles();
    this.body.drag = 0.0f;
    VehicleController.isReady = false;
    if (!GameObject.FindGameObjectWithTag("GameController").GetComponent<PowerupShop>().GetMagnetStatus())
      this.body.transform.Find("Events").Find("MagnetTrigger").gameObject.SetActive(false);
  }
}
