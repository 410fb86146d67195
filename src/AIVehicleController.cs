/*
 * Drives a two-wheeled rigidbody vehicle by spinning both wheels with torque, capped by a wheel
 * angular-velocity limit. Update holds the vehicle until the shared isReady flag and an accelerate
 * input arrive, and it ramps a boost multiplier. FixedUpdate applies torque, anti-flip correction
 * and ground checks from raycasts, but only while isControllable is true. Trigger scripts change
 * speed_AI, bFinished and the boost state from outside.
 */
using System.Collections;
using UnityEngine;

public class AIVehicleController : MonoBehaviour {

    InGameScript inGameScript;

    public bool isControllable = true;
    /// <summary>
    /// These static flags are shared by every instance; Start resets crash and crashed, and the
    /// first vehicle to start driving clears isReady for all of them.
    /// </summary>
    public static bool crash = false;
    public static bool crashed;
    public static bool isReady;

    public Rigidbody body;
    public Rigidbody frontWheel;
    public Rigidbody rearWheel;
    public Transform wheelModelF;
    public Transform wheelModelR;
    public float speed = 25f;
    public float groundRotSpeed = 110f;
    public float airRotSpeed = 20f;
    /// <summary>
    /// This scales wheel torque and the speed cap together: 1 normally, 1.7 while boosting on the
    /// ground, and decaying back to 1 after the boost ends.
    /// </summary>
    float boostMultiplier = 1;

    /// <summary>
    /// This multiplies the torque and the cap, so 0 stops driving and negative values reverse the
    /// torque direction.
    /// </summary>
    [Range(-2f, 2f)] public float speed_AI = 1f;
    
    RaycastHit hit;
    bool onGround;
    bool inAir;
    public LayerMask layerMask;

    bool flip;

    bool accelerate;
    bool brake;
    bool left;
    bool right;

    Transform tCameraTarget;

    bool bLevelEnd;
    bool bAutoBoost;

    public bool bFinished = false;

    void Start()
    {
        inGameScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<InGameScript>();

        crash = false;
        crashed = false;

        tCameraTarget = body.transform.Find("CameraTarget");

        // The wheel spin cap starts at the base speed; FixedUpdate overwrites it every step once
        // the vehicle is controllable.
        frontWheel.maxAngularVelocity = rearWheel.maxAngularVelocity = speed;

        body.drag = 10;

    }

    void Update()
    {

        if (isControllable == false)
        {
            if (isReady == true)
            {
                if (!bFinished)
                {
                    if (inGameScript.bAccelerate || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        // Starting is refused while time is scaled, for example while paused at 0.
                        if (Time.timeScale == 1f)
                        {
                            isControllable = true;
                            isReady = false;
                        }
                    }
                }
            }
        }

        if (bAutoBoost)
        {
            if (inAir)
            {
                // In the air, the body and both wheels are pushed along the body's right axis,
                // tilted slightly downward, with a magnitude of about 29 (the length of (1, -0.3,
                // 0) × 28).
                Vector3 addForceDir = (body.transform.right - new Vector3(0, 0.3f, 0)) * 28;
                body.AddForce(addForceDir);
                rearWheel.AddForce(addForceDir);
                frontWheel.AddForce(addForceDir);

                // Reset multiplier
                boostMultiplier = 1;
            }
            else
            {
                boostMultiplier = 1.7f;
            }
        }
        else
        {
            // The multiplier decays at 2 per second, so it falls from 1.7 to 1 in about 0.35 s.
            if(boostMultiplier > 1)
                boostMultiplier -= Time.deltaTime * 2f;
            else
                boostMultiplier = 1;
        }
    }

    void FixedUpdate()
    {
        // The wheel models are rotated by the physics wheels' angular velocity vector, so the
        // visuals follow the simulated spin.
        wheelModelF.Rotate(frontWheel.angularVelocity);
        wheelModelR.Rotate(rearWheel.angularVelocity);

        if (isControllable == true)
        {

            // Accelerate
            rearWheel.AddTorque(0, 0, -speed * boostMultiplier * speed_AI, ForceMode.Acceleration);
            frontWheel.AddTorque(0, 0, -speed * boostMultiplier * speed_AI, ForceMode.Acceleration);

            // Example: speed 25, boost 1.7 and speed_AI 1 give a cap of 42.5; with speed_AI 0 the
            // cap is 0.
            frontWheel.maxAngularVelocity = rearWheel.maxAngularVelocity = speed * boostMultiplier * speed_AI;

            // Anti-Flip
            if (body.transform.eulerAngles.z > 180 && body.transform.eulerAngles.z < 270)
            {
                if (!inAir)
                {
                    body.AddTorque(0, 0, groundRotSpeed * Time.deltaTime * 20);
                }
                else
                {
                    body.AddTorque(0, 0, airRotSpeed * Time.deltaTime * 20);
                }
            }
            else if (body.transform.eulerAngles.z > 75)
            {
                if (body.transform.eulerAngles.z < 250)
                {
                    if (!inAir)
                    {
                        body.AddTorque(0, 0, -groundRotSpeed * Time.deltaTime * 21);
                    }
                    else
                    {
                        body.AddTorque(0, 0, -airRotSpeed * Time.deltaTime * 20);
                    }
                }
            }

            // The ray reaches half the wheel collider's height plus 0.2. Hits on Star, Checkpoint
            // or AIStatusChange objects still count as airborne, because those are pass-through
            // objects.
            if (Physics.Raycast(rearWheel.position, -body.transform.up, out hit, rearWheel.GetComponent<Collider>().bounds.extents.y + 0.2f))
            {
                if (hit.collider.tag == "Ground")
                    onGround = true;
                else
                    onGround = false;

                if (hit.collider.tag != "Star" && hit.collider.tag != "Checkpoint" && hit.collider.tag != "AIStatusChange")
                    inAir = false;
                else
                    inAir = true;
            }
            else if (Physics.Raycast(frontWheel.position, -body.transform.up, out hit, frontWheel.GetComponent<Collider>().bounds.extents.y + 0.2f))
            {
                if (hit.collider.tag == "Ground")
                    onGround = true;

                if (hit.collider.tag != "Star" && hit.collider.tag != "Checkpoint" && hit.collider.tag != "AIStatusChange")
                    inAir = false;
            }
            else
            {
                onGround = false;
                inAir = true;
            }


            // An obstacle ahead of the front wheel within 5 half-heights tips the body with
            // positive torque. The rear check reaches only 2 half-heights and tips with negative
            // torque. Marker tags and the background are ignored.
            if (Physics.Raycast(frontWheel.position - new Vector3 (0, frontWheel.GetComponent<Collider>().bounds.extents.y / 2, 0), body.transform.right, out hit, frontWheel.GetComponent<Collider>().bounds.extents.y * 5, layerMask))
            {
                switch (hit.collider.tag)
                {
                    case "AIStatusChange":
                    case "Star":
                    case "Finish":
                    case "BG":
                        break;
                    default:
                        body.AddTorque(0, 0, groundRotSpeed * Time.deltaTime * 10);
                        break;
                }

            }
            else if (Physics.Raycast(rearWheel.position - new Vector3(0, rearWheel.GetComponent<Collider>().bounds.extents.y / 2, 0), body.transform.right, out hit, rearWheel.GetComponent<Collider>().bounds.extents.y * 2, layerMask))
            {
                switch (hit.collider.tag)
                {
                    case "AIStatusChange":
                    case "Star":
                    case "Finish":
                    case "BG":
                        break;
                    default:
                        body.AddTorque(0, 0, -groundRotSpeed * Time.deltaTime * 5);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Each call starts its own timer coroutine, and the first one to finish clears bAutoBoost,
    /// even if a later boost is still running.
    /// </summary>
    public void ActivateAutoBoost(float duration)
    {
        StartCoroutine(AutoBoost(duration));
    }

    IEnumerator AutoBoost(float duration)
    {
        bAutoBoost = true;
        float timer = duration;

        // The countdown uses scaled frame time, so the boost does not run out while the game is
        // paused.
        while(timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }
        bAutoBoost = false;
    }
}
