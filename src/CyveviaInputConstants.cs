/// <summary>
/// Names of the virtual buttons and axes the game reads, and the keyboard steering rates.
/// </summary>
public static class CyveviaInputConstants
{
	/// <summary>
	/// These are static fields rather than constants, so any code can reassign a name while the
	/// game runs. Each value is the exact button or axis name string and must be spelled as it
	/// stands.
	/// </summary>
	public static string strPause = "Pause";
	public static string strCamera1 = "Camera1";
	public static string strCamera2 = "Camera2";
	public static string strCamera3 = "Camera3";
	public static string strExtraControls = "ExtraControls";
	public static string strCustomDisplayUp = "CustomDisplayUp";
	public static string strCustomDisplayDown = "CustomDisplayDown";
	public static string strAltKeyAndMouseControl = "AltKeyAndMouseControl";
	public static string strControlSelection = "ControlSelection";
	public static string strWeatherAndClimate = "WeatherAndClimate";
	public static string strResetCam = "ResetCam";
	public static string strClutch = "Clutch";
	/// <summary>
	/// The keyboard steering and pedal names are kept apart from the joystick wheel and pedal names
	/// below, so each device is read by its own name.
	/// </summary>
	public static string strKeyLeftTurn = "KeyLeftTurn";
	public static string strKeyRightTurn = "KeyRightTurn";
	public static string strKeyThrottle = "KeyThrottle";
	public static string strKeyBrake = "KeyBrake";
	public static string strJoySteeringWheel = "JoySteeringWheel";
	public static string strJoyThrottle = "JoyThrottle";
	public static string strJoyBrake = "JoyBrake";
	public static string strJoyClutch = "JoyClutch";
	public static string strScreenshot = "Screenshot";
	public static string strButtonsCamera = "ButtonsCamera";
	/// <summary>
	/// With no initializer, these start as false and 0 until something assigns them.
	/// </summary>
	public static bool usarSensibilidadeTeclado;
	public static float tecladoMovementRate;
	public static float tecladoAutoCenterRate;
}
