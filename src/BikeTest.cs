/*
 * Drives a test bike from the arrow keys. Update turns key presses and releases into held flags,
 * and FixedUpdate applies wheel torque, brake drag, body tilt and an anti-flip nudge. It then
 * raycasts to update inAir for the next physics step, so the tilt strength and the anti-flip
 * depend on the previous step's result.
 */
using UnityEngine;

public class BikeTest : MonoBehaviour {

    public Rigidbody body;
    public Rigidbody rearWheel;
    public Rigidbody frontWheel;

    bool bAccel;
    bool bBrake;
    bool bLeft;
    bool bRight;

    bool inAir;
    bool frontInAir;

    /// <summary>
    /// These values are fixed in code and not exposed in the Inspector; the speed value also caps
    /// the wheel angular velocity.
    /// </summary>
    float speed = 25;
    float groundRotSpeed = 110;
    float airRotSpeed = 20;
        
	void Start ()
    {
        frontWheel.maxAngularVelocity = rearWheel.maxAngularVelocity = speed;
    }
    
	void Update ()
    {
		// Accel
        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            // The flags change only on the press and release frames, so a key released while the
            // component is disabled stays latched on.
            bAccel = true;
        }
        else if(Input.GetKeyUp(KeyCode.UpArrow))
        {
            bAccel = false;
        }

        // Brake
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            bBrake = true;
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            bBrake = false;
        }

        // Left
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            bLeft = true;
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            bLeft = false;
        }

        // Right
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            bRight = true;
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            bRight = false;
        }

    }

    void FixedUpdate()
    {
        if (bAccel)
        {
            rearWheel.AddTorque(0, 0, -speed, ForceMode.Acceleration);
            frontWheel.AddTorque(0, 0, -speed, ForceMode.Acceleration);
        }

        if(bBrake)
        {
            // Braking sets both wheels' linear drag to 10 and lets go by setting it back to 0.
            rearWheel.drag = frontWheel.drag = 10;
        }
        else
        {
            rearWheel.drag = frontWheel.drag = 0;
        }

        if (bLeft)
        {
            if (!inAir)
            {
                body.AddTorque(0, 0, groundRotSpeed * Time.deltaTime * 10);
            }
            else
            {
                body.AddTorque(0, 0, airRotSpeed * Time.deltaTime * 10);
            }
        }

        if (bRight)
        {
            if (!inAir)
            {
                // Ground tilt to the right uses a factor of 11 instead of 10, so it turns slightly
                // harder than tilting left.
                body.AddTorque(0, 0, -groundRotSpeed * Time.deltaTime * 11);
            }
            else
            {
                body.AddTorque(0, 0, -airRotSpeed * Time.deltaTime * 10);
            }
        }

        // Anti-Flip
        if (inAir)
        {
            // While airborne, a constant small positive torque is always added, even when a lean
            // key is held.
            body.AddTorque(0, 0, airRotSpeed * Time.deltaTime * 5);
        }

        // Check if in air
        RaycastHit hit;
        RaycastHit hitfront;
        if (Physics.Raycast(rearWheel.transform.position, -body.transform.up, out hit, rearWheel.GetComponent<Collider>().bounds.extents.y + 0.2f))
        {
            // The bike counts as grounded when the rear ray hits something whose name contains
            // Ground, or when the front ray also hits anything.
            if (hit.transform.gameObject.name.Contains("Ground") || Physics.Raycast (frontWheel.transform.position, -body.transform.up, out hitfront, frontWheel.GetComponent<Collider>().bounds.extents.y + 0.2f))
            {
                inAir = false;

            }
            else
            {
                inAir = true;
            }
        }
        else
        {
            inAir = true;
            Debug.Log("Sadly in Air");
        }
    }
}
