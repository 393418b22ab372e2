/*
 * Drives a four-wheeled rigidbody through WheelColliders that it builds at run time, one per
 * assigned wheel transform. Start creates the colliders, sets their suspension and friction, and
 * derives the rpm-to-distance factor. Each FixedUpdate reads input, picks a gear, smooths target
 * and engine rpm, and turns the gear ratio and an efficiency lookup into motor torque on the
 * driven wheels. It also moves the visible wheel meshes to match their colliders and sets engine
 * audio pitch from motorRPM.
 */
using UnityEngine;
using System;

public enum JWheelDrive { Front, Back, All };

public class jCar : MonoBehaviour 
{
	public GameObject checkForActive;
	private Vector3 ilkpozisyon;
	public bool geri;
	
	/// <summary>
	/// Per-wheel state: the visible mesh, the created collider object, its start position relative
	/// to the car, accumulated spin in degrees, the steering limit, and whether the wheel is
	/// driven.
	/// </summary>
	class WheelData {
		public Transform transform;
		public GameObject go;
		public WheelCollider col;
		public Vector3 startPos;
		public float rotation;
		public float maxSteer;
		public bool motor;
	}
	
	public Transform wheelFR;
	public Transform wheelFL;
	public Transform wheelBR;
	public Transform wheelBL;
	
	public Direction direksiyon;
	
	WheelData[] wheels;

	public float suspensionDistance = 0.2f;
	public float springs = 1000.0f;
	public float dampers = 2.0f;
	public float wheelRadius = 0.25f;
	public float FrontWheelRadius = 1.5f;
	public float BackWheelRadius = 1.5f;
	public float torque = 100.0f;
	public float brakeTorque = 2000.0f;
	public float wheelWeight = 3.0f;
	public Vector3 shiftCentre = new Vector3(0.0f, 0.0f, 0.0f);
	public float maxSteerAngle = 30.0f;
	public float shiftDownRPM = 1500.0f;
	public float shiftUpRPM = 2500.0f;
	public float idleRPM = 500.0f;
	public JWheelDrive wheelDrive;
	
	public float fwdStiffness = 0.1f;
	public float swyStiffness = 0.1f;
	
	// Differential gear ratios. -ve is reverse
	public float[] gears = { -10, 9, 6, 4.5f, 3, 2.5f };
	
	public bool automatic = true;
	
	public float killEngineSoundTimeout = 3.0f;
	
	/// <summary>
	/// Engine efficiency for each 250-rpm band, peaking at 1.0 for bands 7 and 8 (1750 to 2249
	/// rpm).
	/// </summary>
	private float[] efficiencyTable = { 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 1.0f, 1.0f, 0.95f, 0.8f, 0.7f, 0.6f, 0.5f, 0.45f, 0.4f, 0.36f, 0.33f, 0.3f, 0.2f, 0.1f, 0.05f };
	private float efficiencyTableStep = 250.0f;

	private float totaldist;
	private float rpmtodist;
	public bool isTractor;

	/// <summary>
	/// Throws when a wheel transform is unassigned, which stops Start at the first missing wheel.
	/// Otherwise it adds a child object at the wheel's position holding a new WheelCollider with
	/// zero motor torque.
	/// </summary>
	WheelData SetWheelParams(Transform wheel, float maxSteer, bool motor){
		if (wheel == null) {
    		throw new Exception("wheel not connected to script!");
		}
		
		WheelData wheeldata = new WheelData();
		GameObject go = new GameObject("WheelCollider");
		go.transform.parent = transform;
		go.transform.position = wheel.position;
		WheelCollider col = (WheelCollider) go.AddComponent(typeof(WheelCollider));
		col.motorTorque = 0.0f;
		
		wheeldata.transform = wheel;
		wheeldata.go = go;
		wheeldata.col = col;
		wheeldata.startPos = go.transform.localPosition;
		wheeldata.maxSteer = maxSteer;
		wheeldata.motor = motor;
		
		return wheeldata;
	}
	
	void Start() 
	{
		wheels = new WheelData[4];	
		bool wheelDriveFront = wheelDrive == JWheelDrive.Front || wheelDrive == JWheelDrive.All;
		bool wheelDriveBack = wheelDrive == JWheelDrive.Back || wheelDrive == JWheelDrive.All;
		// Only the front pair gets a steering limit; the back pair's maxSteer of 0 keeps their
		// steerAngle at 0 in FixedUpdate.
		wheels[0] = SetWheelParams(wheelFR, maxSteerAngle, wheelDriveFront);
		wheels[1] = SetWheelParams(wheelFL, maxSteerAngle, wheelDriveFront);
		wheels[2] = SetWheelParams(wheelBR, 0, wheelDriveBack);
		wheels[3] = SetWheelParams(wheelBL, 0, wheelDriveBack);

		if (isTractor) 
		{
			for(int i = 0; i < 4; ++i) 
			{
				WheelData wh = wheels[i];
				WheelCollider col = wh.col;
				col.suspensionDistance = suspensionDistance;
				JointSpring spr = col.suspensionSpring;
				spr.spring = springs;
				spr.damper = dampers;
				col.suspensionSpring = spr;
				if (i >= 2)
					col.radius = BackWheelRadius;
				else
					col.radius = FrontWheelRadius;
				col.mass = wheelWeight;
				WheelFrictionCurve fric = col.forwardFriction;
				fric.asymptoteValue = 5000.0f;
				fric.extremumSlip = 2.0f;
				fric.asymptoteSlip = 20.0f;
				fric.stiffness = fwdStiffness;
				col.forwardFriction = fric;
				fric = col.sidewaysFriction;
				fric.asymptoteValue = 7500.0f;
				fric.asymptoteSlip = 2.0f;
				fric.stiffness = swyStiffness;
				col.sidewaysFriction = fric;
				
			}
		} 
		else 
		{
			foreach(WheelData wh in wheels) 
			{
				WheelCollider col = wh.col;
				col.suspensionDistance = suspensionDistance;
				JointSpring spr = col.suspensionSpring;
				spr.spring = springs;
				spr.damper = dampers;
				col.suspensionSpring = spr;
				col.radius = wheelRadius;
				col.mass = wheelWeight;
				WheelFrictionCurve fric = col.forwardFriction;
				fric.asymptoteValue = 5000.0f;
				fric.extremumSlip = 2.0f;
				fric.asymptoteSlip = 20.0f;
				fric.stiffness = fwdStiffness;
				col.forwardFriction = fric;
				fric = col.sidewaysFriction;
				fric.asymptoteValue = 7500.0f;
				fric.asymptoteSlip = 2.0f;
				fric.extremumValue = 9000000.0f;
				fric.stiffness = swyStiffness;
				col.sidewaysFriction = fric;
			}
		}
		// Metres that one rpm of the driven wheels rolls in a second. Their rpm is averaged, so with
		// both axles driven the radius is the harmonic mean of the front and back ones.
		float driveRadius = wheelDriveFront && wheelDriveBack ? 2 / (1 / wheels[0].col.radius + 1 / wheels[2].col.radius) : wheels[wheelDriveBack ? 2 : 0].col.radius;
		// For example, a 0.25 m radius gives about 0.0262, so 100 rpm held for one second adds
		// about 2.6 m to totaldist.
		rpmtodist = 2.0f * Mathf.PI * driveRadius / 60.0f;
		rigidbody.centerOfMass += shiftCentre;
		audioSource = (AudioSource)GetComponent(typeof(AudioSource));
		if (audioSource == null)
		{
			Debug.Log("No audio source, add one to the car with looping engine noise (but can be turned off");
		}
	}

	public void OnGUI() 
	{
	}
	
	public float CurrentSpeed
	{
		get
		{
			// Velocity in metres per second times 3.6 gives kilometres per hour.
			return rigidbody.velocity.magnitude * 3.6f;
		}
	}
	
	public int CurrentGear
	{
		get
		{
			return currentGear;
		}
	}
	
	public float MotorRPM {
		get {
			return motorRPM;
		}
	}
	
	public bool MotorRunning {
		get {
			return audioSource.isPlaying;
		}
	}
	
	public float TotalDistance {
		get {
			return totaldist;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShiftUp()
	{
		float time = Time.timeSinceLevelLoad;
		
		// Calls before shiftDelay are ignored: an upshift blocks further shifts for 1 second, a
		// downshift for 0.1 second.
		if (time < shiftDelay)
			return;
	
		if (currentGear < (gears.Length - 1))
		{
			currentGear++;
			shiftDelay = time + 1;
		}
	}
	
	public void ShiftDown()
	{
		float time = Time.timeSinceLevelLoad;
		
		if (time < shiftDelay)
			return;
	
		if (currentGear > 0)
		{
			currentGear--;
			shiftDelay = time + 0.1f;
		}
	}
	
	public bool brakeButton;
	public float speed;
	public int currentGear = 1;
	private float wantedRPM = 0.0f;
	private float motorRPM = 0.0f;
	private float killEngine = 0.0f;
	private bool brake = false;
	
	private float shiftDelay = 0.0f;
	
	void FixedUpdate() 
	{
		float delta = Time.fixedDeltaTime;

		float steerAngle = 0.0f;
		float wantedSpeed = 0.0f;
		
		brake = true;
		// Without an active checkForActive object, input is ignored: there is no steering, wanted
		// speed is zero and the brake is held.
		if (checkForActive == null || checkForActive.active) {
			steerAngle = -direksiyon.GetAngle();
			wantedSpeed = speed;
			brake = brakeButton;
		}

		// At most one shift per step: gear 1 with negative demand drops to gear 0, and gear 0 with
		// positive demand returns to 1. Otherwise, rpm above shiftUpRPM while accelerating, or
		// below shiftDownRPM above gear 1, moves one gear.
		if (automatic && currentGear == 1 && wantedSpeed < 0)
			ShiftDown();
		else if (automatic && currentGear == 0 && wantedSpeed > 0) 
			ShiftUp();
		else if (automatic && motorRPM > shiftUpRPM && wantedSpeed > 0)
			ShiftUp();
		else if (automatic && motorRPM < shiftDownRPM && currentGear > 1)
			ShiftDown();
		
		// The negative ratio of gear 0 supplies the direction, so the demand is made positive
		// here.
		if (automatic && currentGear == 0)
			wantedSpeed = -wantedSpeed;

		
		// Apply speed to differential
		if (currentGear == 1 && wantedSpeed < 0) {
			brake = true;
			wantedSpeed = 0;
			wantedRPM = 0;
		}
		
		// Moves wantedRPM 10% of the way toward 5500 times wantedSpeed each step; starting from 0
		// with wantedSpeed 1, it reads 550, then 1045.
		wantedRPM = (5500.0f * wantedSpeed) * 0.1f + wantedRPM*0.9f;

		float rpm = 0;
		int motorizedWheels = 0;
		bool floorContact = false;
		foreach(WheelData wh in wheels) {
		
			WheelCollider col = wh.col;
            WheelHit contactPoint;
				
			// simple wheel speed calculation in rpm
			if (wh.motor) {
				rpm += col.rpm;
				++motorizedWheels;
			}
			// Spins the mesh by rpm times 6 degrees per second, wrapped to 0 to 360; 60 rpm over a
			// 0.02 s step adds 7.2 degrees.
			wh.rotation = Mathf.Repeat(wh.rotation + delta * col.rpm * 360.0f / 60.0f, 360.0f);
			wh.transform.localRotation = Quaternion.Euler(wh.rotation, col.steerAngle, 0.0f);
			Vector3 localPos = wh.transform.localPosition;
			if(col.GetGroundHit(out contactPoint))
			{
				// Shifts the mesh so its centre sits one collider radius above the ground contact,
				// measured along the car's up axis.
				localPos.y -= Vector3.Dot(wh.transform.position - contactPoint.point, transform.up) - col.radius;
				floorContact = floorContact || wh.motor;
			}
			else 
			{
				// Wheels off the ground hang at full suspension travel below the collider's start
				// height.
				localPos.y = wh.startPos.y - suspensionDistance;
			}
			wh.transform.localPosition = localPos;
		}
				
		if (motorizedWheels > 1) {
			rpm = rpm / motorizedWheels;
		}
		
		// Reversing adds to the distance too.
		totaldist += Mathf.Abs(rpm) * rpmtodist * delta;
		
		// Engine rpm follows wheel rpm times the gear ratio with 5% weight per step, then is
		// capped at 5500.
		motorRPM = 0.95f * motorRPM + 0.05f * Mathf.Abs(rpm * gears[currentGear]);
		if (motorRPM > 5500.0f)
			motorRPM = 5500.0f;
		
		// At the 5500 cap the index is 22, one past the table, so it is clamped to the last entry.
		int index = (int) (motorRPM / efficiencyTableStep);
		if (index >= efficiencyTable.Length)
			index = efficiencyTable.Length - 1;
		if (index < 0)
			index = 0;

	
		// update wheel motor torque
		float newTorque = torque * gears[currentGear] * efficiencyTable[index];
		foreach(WheelData wh in wheels) {
			WheelCollider col = wh.col;
			if (wh.motor) {
				// Cuts drive once the wheel already turns faster than the target rpm, which caps
				// wheel speed at wantedRPM.
				if(Mathf.Abs(col.rpm) > Mathf.Abs(wantedRPM))
   				{
     				col.motorTorque = 0;
				}
				else
				{
					float currentTorque = col.motorTorque;
					if(!geri)
						col.motorTorque = currentTorque * 0.9f + newTorque * 0.1f;
					if(geri)
						col.motorTorque = currentTorque * 0.7f - newTorque * 0.1f;
				}
				
			}
			col.brakeTorque = (brake ? brakeTorque : 0);	
			col.steerAngle = steerAngle * wh.maxSteer;
		}
		
		if (audioSource != null) {
			// With the default settings, pitch is 1 at or below 500 rpm and 2.25 at 1500 rpm,
			// clamped to the range 1 to 10.
			float pitch = Mathf.Clamp(1.0f + (motorRPM - idleRPM)/(shiftUpRPM - idleRPM) * 2.5f, 1.0f, 10.0f);
			audioSource.pitch = pitch;

			if (motorRPM > 100) {
				if (!audioSource.isPlaying)
					audioSource.Play();
				// Each step above 100 rpm pushes the stop time forward, so the sound stops
				// killEngineSoundTimeout seconds after rpm last exceeded 100.
				killEngine = Time.time + killEngineSoundTimeout;
			} else
 			if (audioSource.isPlaying) {
				if (Time.time > killEngine) {
					audioSource.Stop();
				}
			}
		}
	}
	AudioSource audioSource;
}
