// Stand-in for Vehicle Physics Pro's settings blocks (engine, clutch, gearbox, differential, steering, brakes) and their enums.
namespace VehiclePhysics
{
	public class Engine
	{
		public enum IdleControlType { Passive, Active }
		public enum ClutchType { DiskFriction, TorqueConverter }

		[System.Serializable]
		public class Settings
		{
			public float idleRpm = 800f, idleRpmTorque = 100f, idleRpmCurveBias = 0.3f;
			public float peakRpm = 2200f, peakRpmTorque = 900f, peakRpmCurveBias = 0.02f;
			public float maxRpm = 3010f, inertia = 2f, frictionTorque = 50f, rotationalFriction = 0.67f, viscousFriction = 0.05f;
			public bool rpmLimiter = true;
			public float rpmLimiterMax = 6000f, rpmLimiterCutoffTime = 0.075f;
			public IdleControlType idleControl = IdleControlType.Active;
			public float maxIdleThrottle = 1f;
			public bool canStall = true;
			public float stallBias = 0.301f, stalledFrictionTorque = 1000f, starterMotorBias = 1f, maxFuelPerRev = 0.7f;
		}

		[System.Serializable]
		public class ClutchSettings
		{
			public ClutchType type = ClutchType.TorqueConverter;
			public float lockRpm = 2000f, lockRatioBias = 0.1f, maxTorqueTransfer = 950f;
		}
	}

	public class Gearbox
	{
		public enum Type { Manual, Automatic }

		[System.Serializable]
		public class Settings
		{
			public Type type = Type.Automatic;
			public float[] forwardGearRatios = { 3.5f, 2.1f, 1.4f, 1f };
			public float[] reverseGearRatios = { -5.2f };
			public float manualShiftTime = 0.5f, automaticTransitionTime = 0.5f, automaticShiftInterval = 1f;
			public float automaticGearDownRevs = 1200f, automaticGearUpRevs = 2500f;
			public int automaticStartGear = 1;
			public float auto2ndGearMinSpeed = 3f;
		}
	}

	public class Differential
	{
		public enum Type { Open, Locked, Viscous, ClutchPack, TorqueBias }

		[System.Serializable]
		public class Settings
		{
			public Type type = Type.Viscous;
			public float gearRatio = 4.5f;
			public float preload, powerStiffness = 0.2f, coastStiffness = 0.2f;
			public float clutchPreload = 50f, clutchPackFriction = 0.4f, powerAngle = 45f, coastAngle = 80f;
			public float torquePreload, powerRatio = 5f, coastRatio = 5f;
		}
	}

	public class Steering
	{
		[System.Serializable]
		public class Settings
		{
			public float maxSteerAngle = 35f, toeAngle;
			public bool ackerman = true;
		}
	}

	public class Brakes
	{
		[System.Serializable]
		public class Settings
		{
			public float maxBrakeTorque = 20000f, brakeBias = 0.7f, handbrakeTorque = 10000f, handbrakeAxle;
		}
	}
}
