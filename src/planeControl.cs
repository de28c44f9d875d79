/*
 * Drives a rigidbody vehicle from UI buttons, keyboard keys and device tilt. The button handlers
 * only set flags. Each frame, Update reads those flags and adds roll and pitch torque to Obj,
 * scaled by its current velocity and by whether a trigger contact marks it grounded. Throttle runs
 * separately: Speed, polled every 0.1 s, raises or lowers speed. Update then pushes Obj forward by
 * speed, clamps speed to Minspeed..Maxspeed, adds lift or minlift depending on takeoffspeed, and
 * caps the z component of the rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using AirpushSDKManager;
using Random = UnityEngine.Random;

public class planeControl : MonoBehaviour {

	public int zrotForce = 1;
	public int MaxRot = 90;
	public int MinRot = -90;
	public Rigidbody missile;
	public Transform missilePosition;
	public Rigidbody Obj;
	public float speed;
	public float speedincrease;
	public float speeddecrease;
	public int rotupForce = 1;
	public int Maxspeed;
	public int Minspeed;
	public int takeoffspeed;
	public int lift;
	public int minlift;
	public bool isGrounded = true;
	/// <summary>
	/// Static, so every planeControl instance shares it and code can set it without a reference;
	/// down_pressed and down_released keep it in step with the button.
	/// </summary>
	public static bool downv = false;
	public bool isCar = true;


	private bool leftv;
	private bool rightv;
	private bool upv;


	/// <summary>
	/// Static like downv; race_pressed sets it, race_released clears it, and Speed reads it each
	/// tick so acceleration continues while the button is held.
	/// </summary>
	static public bool raceDown;

	static public bool reverseDown;


	void Start()
	{
		// Speed runs every 0.1 s from here: speed climbs by speedincrease ten times a second while
		// the race button is held.
		InvokeRepeating("Speed", 0.1f, 0.1f);
		isCar = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


	void Speed()
	{
		if (raceDown)
		{
			race_pressed();
		}

		// Checked on top of raceDown, so when both are active race_pressed runs twice per tick;
		// with speedincrease 2, speed then rises by 4 every 0.1 s.
		if (Input.GetKey(KeyCode.Space))
		{
			race_pressed();
		}

		if (Input.GetKey(KeyCode.LeftAlt))
		{
			brake_pressed();
		}

	}

	public void race_pressed()
	{
		raceDown = true;
		Mathf.Repeat(1f,Time.time);
		speed = speed + speedincrease;
	}

	public void race_released()
	{
		raceDown = false;
	}

	public void brake_pressed()
	{
		reverseDown = true;
		Mathf.Repeat(1f,Time.time);
		speed = speed - speeddecrease; 
	}

	public void brake_released()
	{
		reverseDown = false;
	}

	//UP████████████

	public void up_pressed ()
	{
		upv = true;
	}

	public void up_released ()
	{
		upv = false;	
	}

	//DOWN████████████

	public void down_pressed()
	{
		downv = true;
	}

	public void down_released ()
	{
		downv = false;
	}

	//left ████████████

	public void left_pressed ()
	{
		leftv = true;
	}

	public void left_released ()
	{
		leftv = false;
	}

	//right ████████████

	public void right_pressed ()
	{
		rightv = true;
	}

	public void right_released ()
	{
		rightv = false;
	}

	void OnTriggerStay(Collider other)
	{
		// Any trigger contact counts as ground, whatever the other collider is.
		isGrounded = true;
	}

	void OnTriggerExit(Collider other)
	{
		isGrounded = false;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.M)) {
			Instantiate(missile, missilePosition.transform.position, Quaternion.identity);
		}

		float velocity = Obj.GetComponent<Rigidbody>().velocity.magnitude;

		if (isGrounded)
		{
			transform.Rotate(0F, Input.acceleration.x, 0F);
			// Roll torque grows with velocity: at magnitude 200 with zrotForce 1 it is 2 ×
			// deltaTime, and the airborne branch uses half of that.
			Obj.GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 1 * zrotForce * Time.deltaTime * (velocity / 100));
			Obj.GetComponent<Rigidbody>().AddRelativeTorque(Input.acceleration.y * rotupForce, 0, 0);
		}

		else
		{
			Obj.GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 0.5f * zrotForce * Time.deltaTime * (velocity / 100));
			Obj.GetComponent<Rigidbody>().AddRelativeTorque(Input.acceleration.y * rotupForce * Time.deltaTime, 0, 0);
		}

		if (leftv)
		{
			Obj.GetComponent<Rigidbody>().AddRelativeTorque(0, 0, 0.5f * zrotForce * Time.deltaTime * (velocity / 100));
		}

		if (rightv)
		{
			Obj.GetComponent<Rigidbody>().AddRelativeTorque(0, 0, -0.5f * zrotForce * Time.deltaTime * (velocity / 100));
		}

		if (upv)
		{
			if (isGrounded)
			{
				// Grounded pitch adds 0.75 × rotupForce each frame, while airborne pitch adds 2 ×
				// rotupForce × deltaTime.
				Obj.GetComponent<Rigidbody>().AddRelativeTorque(0.5f * rotupForce * 1.5f, 0, 0 );
			}

			else
			{
				Obj.GetComponent<Rigidbody>().AddRelativeTorque(0.5f * rotupForce * Time.deltaTime * 4, 0, 0);
			}
		}

		if (downv)
		{
			if (isGrounded)
			{
				Obj.GetComponent<Rigidbody>().AddRelativeTorque(-0.5f * rotupForce * 1.5f, 0, 0 );
			}

			else
			{
				Obj.GetComponent<Rigidbody>().AddRelativeTorque(-0.5f * rotupForce * Time.deltaTime * 4, 0, 0 );
			}
		}

		//PLANE

		Obj.GetComponent<Rigidbody>().AddRelativeForce(0, 0, speed);
		// The clamp comes after the force above, so this frame's push uses the unclamped value;
		// with Maxspeed 100 and speed 103, Obj is pushed by 103 and speed then becomes 100.
		if (Maxspeed <= speed)
		{
			speed = Maxspeed;
		}

		else
		{
			speed = speed;

		}

		if (Minspeed >= speed)
		{
			speed = Minspeed;
		}

		else
		{
			speed = speed;

		}

		// When speed equals takeoffspeed exactly, neither minlift nor lift is added.
		if (speed < takeoffspeed)
		{
			Obj.GetComponent<Rigidbody>().AddForce(0,minlift,0);
		}


		if (speed > takeoffspeed)
		{
			Obj.GetComponent<Rigidbody>().AddForce(0,lift,0);

		}

		if (Obj.GetComponent<Rigidbody> ().rotation.z > MaxRot) {
			Quaternion temp = Obj.GetComponent<Rigidbody> ().rotation;
			temp.z = MaxRot;
			Obj.GetComponent<Rigidbody> ().rotation = temp;
		}

		if (Obj.GetComponent<Rigidbody> ().rotation.z < MinRot) {
			Quaternion temp = Obj.GetComponent<Rigidbody> ().rotation;
			temp.z = MinRot;
			Obj.GetComponent<Rigidbody> ().rotation = temp;
		}

	}
}
