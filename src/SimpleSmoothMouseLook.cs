using UnityEngine;

/// <summary>Mouse Look sencilho</summary>
[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]
public class SimpleSmoothMouseLook : MonoBehaviour {

	/// <summary>
	/// A value of 360 or more on an axis turns off clamping for that axis; smaller values allow
	/// half the range each way, so 180 gives -90 to 90.
	/// </summary>
	public Vector2 clampInDegrees = new Vector2(360, 180);
	public Vector2 sensitivity = new Vector2(2, 2);
	public Vector2 smoothing = new Vector2(3, 3);
	public GameObject target;
	public bool lockCursor;
	public Vector2 targetDirection;
	public Vector2 targetCharacterDirection;
	private Vector2 _mouseAbsolute;
	private Vector2 _smoothMouse;
	public GameObject characterBody;


	/// <summary>
	/// The starting orientations become the base that the accumulated mouse angles are applied on
	/// top of.
	/// </summary>
	void Start () {
		// Set target direction to the camera's initial orientation.
		targetDirection = transform.localRotation.eulerAngles;
		
		// Set target direction for the character body to its initial state.
		if (characterBody) targetCharacterDirection = characterBody.transform.localRotation.eulerAngles;
	}
	/// <summary>
	/// Per frame: the raw delta is scaled, low-pass filtered, accumulated, clamped and turned into
	/// pitch and yaw.
	/// </summary>
	void Update () {
		
		// Ensure the cursor is always locked when set
		Screen.lockCursor = lockCursor;

		// Allow the script to clamp based on a desired target value.
		Quaternion targetOrientation = Quaternion.Euler(targetDirection);
		// This is built before the mouse is read, so changing targetCharacterDirection only takes
		// effect the next frame.
		Quaternion targetCharacterOrientation = Quaternion.Euler(targetCharacterDirection);
		
		// Get raw mouse input for a cleaner reading on more sensitive mice.
		Vector2 mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));


		// Scale input against the sensitivity setting and multiply that against the smoothing value.
		mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));
		
		// Interpolate mouse movement over time to apply smoothing delta.
		_smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDelta.x, 1f / smoothing.x);
		// With smoothing 3, each frame moves a third of the way toward the new delta. The delta
		// was already multiplied by 3, so the steady state still equals sensitivity times input.
		_smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDelta.y, 1f / smoothing.y);
		
		// Find the absolute mouse movement value from point zero.
		_mouseAbsolute += _smoothMouse;
		
		// Clamp and apply the local x value first, so as not to be affected by world transforms.
		if (clampInDegrees.x < 360) _mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, -clampInDegrees.x * 0.5f, clampInDegrees.x * 0.5f);

		// Then clamp and apply the global y value, so pitch never passes the limit.
		if (clampInDegrees.y < 360) _mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -clampInDegrees.y * 0.5f, clampInDegrees.y * 0.5f);

		Quaternion xRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, targetOrientation * Vector3.right);
		transform.localRotation = xRotation;
		
		// The base orientation is applied after pitch so the pitch axis stays local.
		transform.localRotation *= targetOrientation;
		
		// If there's a character body that acts as a parent to the camera
		if (characterBody) {
			// With a body, yaw goes on the body and replaces its whole local rotation each frame.
			Quaternion yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, characterBody.transform.up);
			characterBody.transform.localRotation = yRotation;
			characterBody.transform.localRotation *= targetCharacterOrientation;
			
		} else {
			// Without a body, the world up axis is turned into local space so yaw stays level.
			Quaternion yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, transform.InverseTransformDirection(Vector3.up));
			transform.localRotation *= yRotation;
		}

		//FORCA A CAMERA A OLHAR PRA UM TARGET ACIMA QUANDO SE GIRA O KART
		transform.RotateAround(target.transform.position,Vector3.up,Time.deltaTime);



	}
}
