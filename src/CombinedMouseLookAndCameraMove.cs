using UnityEngine;

/// <summary>
/// Free-look camera. The mouse rotates it, and the configured keys move it along its own facing.
/// </summary>
public class CombinedMouseLookAndCameraMove : MonoBehaviour
{
    Vector2 _mouseAbsolute;
    Vector2 _smoothMouse;

    [Space(20)]
    [Header("Mouse Look Settings :")]
    public Vector2 clampInDegrees = new Vector2(360, 180);
    public Vector2 sensitivity = new Vector2(2, 2);
    /// <summary>
    /// Must not be zero, because Update divides by it. A value of 1 gives no smoothing (Lerp factor
    /// 1).
    /// </summary>
    public Vector2 smoothing = new Vector2(3, 3);

    /// <summary>
    /// Applied every frame in Update, so a change takes effect on the next frame.
    /// </summary>
    public bool lockCursor;
    public Vector2 targetDirection;
    public Vector2 targetCharacterDirection;
    public GameObject characterBody;

    public Transform[] posicoesDaCam;
    int posicaoAtualDaCam = 0;

    [Space(20)]
    [Header("Camera Move Settings :")]
    public float speed = 5.0f;
    public KeyCode fwdKey = KeyCode.Alpha1;
    public KeyCode leftKey = KeyCode.Alpha2;
    public KeyCode backKey = KeyCode.Alpha3;
    public KeyCode rightKey = KeyCode.Alpha4;
    // Use this for initialization
    void Start()
    {
        // Set target direction to the camera's initial orientation.
        targetDirection = transform.localRotation.eulerAngles;

        // Set target direction for the character body to its initial state.
        if (characterBody)
            targetCharacterDirection = characterBody.transform.localRotation.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Ensure the cursor is always locked when set.
        Screen.lockCursor = lockCursor;

        // Allow the script to clamp based on a desired target value.
        var targetOrientation = Quaternion.Euler(targetDirection);
        var targetCharacterOrientation = Quaternion.Euler(targetCharacterDirection);

        // Get raw mouse input for a cleaner reading on more sensitive mice.
        var mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));

        // Scale input against the sensitivity setting and multiply that against the smoothing value.
        mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));

        // Interpolate mouse movement over time to apply smoothing delta.
        _smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDelta.x, 1f / smoothing.x);
        // Example with sensitivity 2, smoothing 3 and raw input 1 each frame: the target is 6, and
        // _smoothMouse goes 0, 2, 3.3, … towards 6.
        _smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDelta.y, 1f / smoothing.y);

        // Find the absolute mouse movement value from point zero.
        _mouseAbsolute += _smoothMouse;

        // Clamp and apply the local x value first.
        if (clampInDegrees.x < 360)
            _mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, -clampInDegrees.x * 0.5f, clampInDegrees.x * 0.5f);

        // Then clamp and apply the global y value, so pitch never passes the limit.
        if (clampInDegrees.y < 360)
            _mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -clampInDegrees.y * 0.5f, clampInDegrees.y * 0.5f);

        // Pitch turns around the starting orientation's right axis; that orientation is then
        // applied on top.
        var xRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, targetOrientation * Vector3.right);
        transform.localRotation = xRotation;

        transform.localRotation *= targetOrientation;

        // If there's a character body that acts as a parent to the camera
        if (characterBody)
        {
            // With a body, yaw turns the body around its up axis. The camera, as its child,
            // follows, and pitch stays on the camera.
            var yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, characterBody.transform.up);
            characterBody.transform.localRotation = yRotation;
            // Re-applies the body's starting rotation, so yaw is measured from where the body
            // began.
            characterBody.transform.localRotation *= targetCharacterOrientation;
        }
        else
        {
            // World up is converted into camera space, so pitching up or down does not tilt the
            // yaw axis.
            var yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, transform.InverseTransformDirection(Vector3.up));
            transform.localRotation *= yRotation;
        }

        // Translate works in local space and is scaled by deltaTime, so speed is units per second
        // along the camera's facing. Opposite keys cancel.
        if (Input.GetKey(rightKey))
        {
            transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
        }
        if (Input.GetKey(leftKey))
        {
            transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
        }
        if (Input.GetKey(backKey))
        {
            transform.Translate(new Vector3(0, 0, -speed * Time.deltaTime));
        }
        if (Input.GetKey(fwdKey))
        {
            transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));
        }
    }
}
