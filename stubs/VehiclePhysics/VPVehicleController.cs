// Stand-in for Vehicle Physics Pro's VPVehicleController: its settings blocks, plus a plain motion model (FixedUpdate) driven by the input fields.
using UnityEngine;

namespace VehiclePhysics
{
	public class VPVehicleController : MonoBehaviour
	{
		public Engine.Settings engine = new Engine.Settings();
		public Engine.ClutchSettings clutch = new Engine.ClutchSettings();
		public Gearbox.Settings gearbox = new Gearbox.Settings();
		public Differential.Settings differential = new Differential.Settings();
		public Steering.Settings steering = new Steering.Settings();
		public Brakes.Settings brakes = new Brakes.Settings();

		// Input, set by the vehicle's input script: pedals 0..1, steer -1..1; gearInput -1 R, 0 N, 1..n (automatic: any positive = D).
		public float throttleInput, brakeInput, clutchInput, handbrakeInput, steerInput;
		public int gearInput;
		public bool engineOn = true;

		// Output: signed forward speed in m/s, engine rpm, engaged gear (-1 R, 0 N, 1..n).
		public float speed, rpm;
		public int gear;

		const float acceleration = 1.5f, brakeDeceleration = 7f;
		float lastShiftTime;

		/// <summary>
		/// Of the settings blocks, only idleRpm, maxRpm, clutch type, gear ratios, the automatic
		/// shift fields, differential gearRatio and maxSteerAngle affect motion here; every other
		/// setting is stored and ignored.
		/// </summary>
		void FixedUpdate()
		{
			float dt = Time.deltaTime;
			Rigidbody rb = GetComponent<Rigidbody>();
			bool frozen = rb != null && rb.isKinematic;
			if (rb != null && !frozen)
				speed = Vector3.Dot(rb.velocity, transform.forward);

			VPWheelCollider[] wheels = GetComponentsInChildren<VPWheelCollider>();
			float radius = wheels.Length > 0 ? wheels[0].radius : 0.5f;
			float minZ = float.MaxValue, maxZ = float.MinValue;
			foreach (VPWheelCollider w in wheels)
			{
				float z = transform.InverseTransformPoint(w.transform.position).z;
				minZ = Mathf.Min(minZ, z);
				maxZ = Mathf.Max(maxZ, z);
			}
			float wheelbase = maxZ - minZ > 0.5f ? maxZ - minZ : 5f;

			float[] forward = gearbox.forwardGearRatios != null && gearbox.forwardGearRatios.Length > 0 ? gearbox.forwardGearRatios : new float[] { 1f };
			float reverse = gearbox.reverseGearRatios != null && gearbox.reverseGearRatios.Length > 0 ? gearbox.reverseGearRatios[0] : -forward[0];
			if (gearbox.type == Gearbox.Type.Manual || gearInput <= 0)
				gear = Mathf.Clamp(gearInput, -1, forward.Length);
			else if (gear < 1)
				gear = Mathf.Clamp(gearbox.automaticStartGear, 1, forward.Length);
			else if (Time.time - lastShiftTime >= gearbox.automaticShiftInterval)
			{
				int before = gear;
				if (rpm > gearbox.automaticGearUpRevs && gear < forward.Length)
					gear++;
				else if (rpm < gearbox.automaticGearDownRevs && gear > 1)
					gear--;
				if (gear != before)
					lastShiftTime = Time.time;
			}

			float ratio = gear > 0 ? forward[gear - 1] : gear < 0 ? reverse : 0f;
			float total = Mathf.Abs(ratio * differential.gearRatio);
			float direction = gear < 0 ? -1f : 1f;
			bool engaged = engineOn && gear != 0 && total > 0f && !(clutch.type == Engine.ClutchType.DiskFriction && clutchInput > 0.5f);
			float maxSpeed = engaged ? engine.maxRpm / total / 60f * 2f * Mathf.PI * radius : 0f;

			if (frozen)
				speed = 0f;
			else
			{
				if (engaged && throttleInput > 0f && direction * speed < maxSpeed)
					speed = direction * Mathf.Min(direction * speed + throttleInput * acceleration * dt, maxSpeed);
				float drag = 0.2f + 0.0005f * speed * speed;
				speed = Mathf.MoveTowards(speed, 0f, ((brakeInput + handbrakeInput) * brakeDeceleration + drag) * dt);
				if (engaged && direction * speed > maxSpeed)
					speed = direction * maxSpeed;
			}

			float wheelRpm = Mathf.Abs(speed) / (2f * Mathf.PI * radius) * 60f;
			if (!engineOn)
				rpm = 0f;
			else if (!engaged)
				rpm = engine.idleRpm + throttleInput * (engine.maxRpm - engine.idleRpm);
			else
				rpm = Mathf.Clamp(wheelRpm * total, engine.idleRpm, engine.maxRpm);

			if (frozen)
				return;
			transform.Rotate(0f, speed * (float)System.Math.Tan(steerInput * steering.maxSteerAngle * Mathf.Deg2Rad) / wheelbase * Mathf.Rad2Deg * dt, 0f);
			if (rb != null)
				rb.velocity = transform.forward * speed;
			else
				transform.position += transform.forward * speed * dt;
		}
	}
}
