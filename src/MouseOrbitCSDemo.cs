using UnityEngine;

public class MouseOrbitCSDemo : MonoBehaviour
{
	private float yawFreeCam = 0f;
	private float pitchFreeCam = 0f;

	public float speedH = 2.0f;
	public float speedV = 2.0f;
	float camSens = 0.25f; //How sensitive it with mouse
	/// <summary>
	/// Used as the previous mouse position, so the first frame's delta is measured from this value.
	/// </summary>
	private Vector3 lastMouse = new Vector3(255, 255, 255);  // kind of in the middle of the screen, rather than at the top (play)
	private float totalRun = 1.0f;
	private float mainSpeed = 10.0f; //regular speed
	private float shiftAdd = 100.0f; //multiplied by how long shift is held.  Basically running
	private float ctrlAdd =   0.2f;
	private float maxShift = 1000.0f; //Maximum speed when holding shift

	#region Mouse Free Camera

	/// <summary>
	/// Turns and then moves the camera once per frame.
	/// </summary>
	void LateUpdate(){
		ProcessaCameraLivre ();
	}

	void ProcessaCameraLivre(){

		if (MEPCONTROL.esconderControlesMobile) {
			// Desktop: mouse delta times camSens is added to the current euler angles; pitch is
			// unclamped.
			lastMouse = Input.mousePosition - lastMouse ;
			lastMouse = new Vector3(-lastMouse.y * camSens, lastMouse.x * camSens, 0 );
			lastMouse = new Vector3(transform.eulerAngles.x + lastMouse.x , transform.eulerAngles.y + lastMouse.y, 0);
			transform.eulerAngles = lastMouse;
			lastMouse =  Input.mousePosition;
		} else {//mobile

			// Mobile keeps its own yaw and pitch, and overwrites any rotation set elsewhere.
			yawFreeCam += speedH * Joystick.InputDirection.x;
			pitchFreeCam -= speedV * Joystick.InputDirection.z * 3;

			transform.eulerAngles = new Vector3 (pitchFreeCam, yawFreeCam, 0f);
		}

		MoveCameraLivre (-1);

	}


	/// <summary>
	/// Move a camera irrestrita com esc e cima, baixo, direita, esquerda no pc
	/// e com joystick no mobile
	/// </summary>
	public void MoveCameraLivre(int tipoSentido){
		Vector3 p = new Vector3 ();

		switch (tipoSentido) {
		case -1: //livre
			p = GetBaseInput ();
			break;
		case 4: //esq
			p += new Vector3 (-1, 0, 0);
			break;
		case 6: //dir
			p += new Vector3 (1, 0, 0);
			break;
		case 8: //frente
			p += new Vector3 (0, 0, 1);
			break;
		case 2: //back
			p += new Vector3 (0, 0, -1);
			break;
		}

		if (MEPCONTROL.apertandoShift)
		{
			// The boost grows for as long as the key is held; each axis is capped at maxShift
			// before the deltaTime scaling.
			totalRun += Time.deltaTime;
			p  = p * totalRun * shiftAdd;
			p.x = Mathf.Clamp(p.x, -maxShift, maxShift);
			p.y = Mathf.Clamp(p.y, -maxShift, maxShift);
			p.z = Mathf.Clamp(p.z, -maxShift, maxShift);
		}//Ctrl
		else if (MEPCONTROL.apertandoCtrl)
		{
			totalRun += Time.deltaTime;
			p  = p * totalRun * ctrlAdd;
			p.x = Mathf.Clamp(p.x, -maxShift, maxShift);
			p.y = Mathf.Clamp(p.y, -maxShift, maxShift);
			p.z = Mathf.Clamp(p.z, -maxShift, maxShift);
		}
		else
		{
			// Halving decays the boost back toward 1 once the key is released.
			totalRun = Mathf.Clamp(totalRun * 0.5f, 1f, 1000f);
			p = p * mainSpeed;
		}

		p = p * Time.deltaTime;
		Vector3 newPosition = transform.position;

		//faz funcionar com keybind senao teria q pressionar shift e espaco
		if (Input.GetKey (KeyCode.Space)) {
			//If player wants to move on X and Z axis only
			transform.Translate(p);
			// Space keeps the old height, limiting movement to the horizontal plane.
			newPosition.x = transform.position.x;
			newPosition.z = transform.position.z;
			transform.position = newPosition;

		}else{
			//Free movement
			transform.Translate(p);
		}
			
	}
	#endregion
	private Vector3 GetBaseInput() { //returns the basic values, if it's 0 than it's not active.
		Vector3 p_Velocity = new Vector3();
		if (Input.GetKey (KeyCode.W)) {
			p_Velocity += new Vector3(0, 0 , 1);
		}
		if (Input.GetKey (KeyCode.S)) {
			p_Velocity += new Vector3(0, 0 , -1);
		}
		if (Input.GetKey (KeyCode.A)) {
			p_Velocity += new Vector3(-1, 0 , 0);
		}
		if (Input.GetKey (KeyCode.D)) {
			p_Velocity += new Vector3(1, 0 , 0);
		}
		return p_Velocity;
	}

	//caso precise do clamp de angulos

	float ClampAngle(float angle, float min, float max) {
		// Only one wrap is applied, so inputs outside ±720 are left unwrapped before the clamp.
		if(angle < -360f) angle += 360f;
		if(angle > 360f) angle -= 360f;
		return Mathf.Clamp(angle, min, max);

	}

}
