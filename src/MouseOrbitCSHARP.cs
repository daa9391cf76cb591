using UnityEngine;
using UnityEngine.UI;
using Cyvevia;
#if UNITY_STANDALONE_WIN
/*! \brief  Classe que controla as cameras da cena de jogo
*/
#endif
public class MouseOrbitCSHARP : MonoBehaviour
{
	public enum TipoCamera { camInterna = 1, camSalao, camExternaGiro, camExternaLivre, camExternaMouseLivre, camBotoesPainel };
	public static TipoCamera MEP_SelCamera = TipoCamera.camExternaGiro;

	public static MouseOrbitCSHARP instance;
	Camera camAtual;

	public bool temQueResetarContadorDaCamera = false;

	public bool podeMoverCamera = true;
	public Cyvevia.CYVEVIAControlesBus scriptMepControlesBus;
	[HideInInspector]
	public CyveviaMobileControls scriptMepMobileCtrls;
	public Transform Target, PosicaoCamF1, PosicaoCamF2;
	public int posCameraBotoesPainel = -1;
	public float Distance = 5.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	float sensitivity = 10.0f;
	public Slider sliderZoomCamera;
	public float valorDistanciaDaCameraExternaMobile = 10.0f;
	public float speedH = 2.0f;
	public float speedV = 2.0f;
	float x = 0.0f;
	float y = 0.0f;

	float yaw = 0.0f;
	float pitch = 0.0f;
	float yawFreeCam = 0.0f;
	float pitchFreeCam = 0.0f;

	float mainSpeed = 10.0f; //regular speed
	float shiftAdd = 100.0f; //multiplied by how long shift is held.  Basically running
	float ctrlAdd = 0.20f;
	float maxShift = 1000.0f; //Maximum speed when holding shift
	float camSens = 0.25f; //How sensitive it with mouse
	private Vector3 lastMouse = new Vector3(255, 255, 255); //kind of in the middle of the screen, rather than at the top (play)
	float totalRun = 1.0f;

	public GameObject objBusaoCamF1, objBusaoCamCompleto;

	//Novos stuffs
	const string strMouseX = "Mouse X", strMouseY = "Mouse Y", strMouseScrollWheel = "Mouse ScrollWheel";
	Vector3 rotationVector;
	float xAxis;
	float yAxis;

	float xAxisInt;
	float yAxisInt;

	void Awake()
	{
		instance = this;
		camAtual = GetComponent<Camera>();
		scriptMepMobileCtrls = FindObjectOfType(typeof(CyveviaMobileControls)) as CyveviaMobileControls;

		var angles = transform.eulerAngles;
		x = angles.x;
		y = angles.y;

		// Make the rigid body not change rotation
		try
		{
			if (GetComponent<Rigidbody>() != null)
			{
				GetComponent<Rigidbody>().freezeRotation = true;
			}
		}
		catch { }
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void AtivaCamF1(bool ehPraAtivar)
	{
		MEPCONTROL.ehCameraInterna = ehPraAtivar;

		if (objBusaoCamF1 && objBusaoCamCompleto)
		{
			try
			{
				objBusaoCamF1.SetActive(ehPraAtivar);
			}
			catch { }
			try
			{
				objBusaoCamCompleto.SetActive(!ehPraAtivar);
			}
			catch { }
		}
	}

	public void CamerasBotoesPainelAlterna()
	{
		posCameraBotoesPainel++;
		if (posCameraBotoesPainel > this.scriptMepControlesBus.posicaoCamBotoesPainel.Length - 1)
		{
			posCameraBotoesPainel = 0;
		}
		CameraBotoesPainel(posCameraBotoesPainel);
	}
	public void CameraBotoesPainel(int id)
	{
		try
		{
			if (id > this.scriptMepControlesBus.posicaoCamBotoesPainel.Length - 1)
			{
				id = 0;
			}

			MEP_SelCamera = TipoCamera.camBotoesPainel;
			this.transform.parent = scriptMepControlesBus.posicaoCamBotoesPainel[id];
			this.transform.position = this.transform.parent.position;
			this.transform.localRotation = Quaternion.identity;
			scriptMepMobileCtrls.MostraPartesExternas(false);

			scriptMepMobileCtrls.MostraMotorista(false);

			scriptMepMobileCtrls.SetFovExterno();
			scriptMepControlesBus.MostraEscondeVolante(false);
			this.AtivaCamF1(true);
		}
		catch
		{
			CameraF1();
		}
	}

	public void CameraF1()
	{
		posCameraBotoesPainel = -1;
		xAxisInt = 0;
		yAxisInt = 0;
		MEP_SelCamera = TipoCamera.camInterna;
		this.transform.parent = PosicaoCamF1;
		this.transform.position = this.transform.parent.position;
		scriptMepControlesBus.CentralizaPosicaoRotacaoCameraMotorista();
		this.transform.localRotation = Quaternion.identity;
		this.AtivaCamF1(true);
		scriptMepControlesBus.MostraEscondeVolante(true);
		scriptMepMobileCtrls.MostraPartesExternas(false);
		scriptMepMobileCtrls.MostraMotorista(false);
		scriptMepMobileCtrls.SetFovInterno();
	}
	public void CameraF2()
	{
		posCameraBotoesPainel = -1;
		x = 0;
		y = 20;
		this.transform.parent = PosicaoCamF2;
		this.transform.position = this.transform.parent.position;
		this.transform.rotation = this.transform.parent.rotation;
		MEP_SelCamera = TipoCamera.camSalao;
		this.AtivaCamF1(false);
		scriptMepControlesBus.MostraEscondeVolante(true);
		scriptMepMobileCtrls.MostraPartesExternas(true);

		scriptMepMobileCtrls.MostraMotorista(true);

		scriptMepMobileCtrls.SetFovInterno();
	}
	public void CameraF3()
	{
		posCameraBotoesPainel = -1;
		this.transform.parent = Target;
		MEP_SelCamera = TipoCamera.camExternaGiro;
		this.AtivaCamF1(false);
		scriptMepControlesBus.MostraEscondeVolante(true);
		scriptMepMobileCtrls.MostraPartesExternas(true);

		scriptMepMobileCtrls.MostraMotorista(true);

		scriptMepMobileCtrls.SetFovExterno();
	}

	public void CameraF4()
	{
		posCameraBotoesPainel = -1;
		xAxisInt = 0;
		yAxisInt = 0;

		MEP_SelCamera = TipoCamera.camExternaLivre;
		this.AtivaCamF1(false);
		scriptMepControlesBus.MostraEscondeVolante(true);

		scriptMepMobileCtrls.SetFovExterno();

		if (!MEPCONTROL.esconderControlesMobile)
		{
			LiberaParentDaCamLivre();
		}
	}

	void ZoomExterno(bool aproximar)
	{
		if (aproximar)
		{
			sliderZoomCamera.value += 0.5f;
		}
		else
		{
			sliderZoomCamera.value -= 0.5f;
		}
	}

	void ZoomInterno(bool aproximar, float valor = 3f)
	{
		if (aproximar)
		{
			camAtual.fieldOfView -= valor;
			if (camAtual.fieldOfView <= 0)
			{
				camAtual.fieldOfView = 0;
			}
		}
		else
		{
			camAtual.fieldOfView += valor;
			if (camAtual.fieldOfView >= MEPCONTROL.tempFOVinterior)
			{
				camAtual.fieldOfView = MEPCONTROL.tempFOVinterior;
				scriptMepMobileCtrls.ResetCameraInternaAgora();
			}
		}
	}

	void Update()
	{
		//TROCA DE CAMERA NAS TECLAS DO TECLADO
		if (MEPCONTROL.allowGameInput)
		{
			//clica em 1 a 0 trocando as cameras
			if (MEPCONTROL.apertandoTeclaModificadoraGeral())
			{
				if (Input.GetKeyUp(KeyCode.Alpha1))
				{
					CameraBotoesPainel(0);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha2))
				{
					CameraBotoesPainel(1);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha3))
				{
					CameraBotoesPainel(2);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha4))
				{
					CameraBotoesPainel(3);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha5))
				{
					CameraBotoesPainel(4);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha6))
				{
					CameraBotoesPainel(5);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha7))
				{
					CameraBotoesPainel(6);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha8))
				{
					CameraBotoesPainel(7);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha9))
				{
					CameraBotoesPainel(8);
				}
				else if (Input.GetKeyUp(KeyCode.Alpha0))
				{
					CameraBotoesPainel(9);
				}
			}
			if (Input.GetButtonUp(CyveviaInputConstants.strButtonsCamera))
			{
				this.CamerasBotoesPainelAlterna();
			}
		}
	}

	public void ClicouSetarPosInternaComoACamLivre()
	{
		try
		{
			PosicaoCamF2.position = Camera.main.transform.position;
			PosicaoCamF2.rotation = Camera.main.transform.rotation;
		}
		catch { }
	}

	public void ClicouAlternaParentDaCamLivre()
	{
		if (MEP_SelCamera == TipoCamera.camExternaLivre)
		{
			AlternaParentDaCamLivre();
		}
	}

	void AlternaParentDaCamLivre()
	{
		if (Camera.main.gameObject.transform.parent == null)
		{
			LiberaParentDaCamLivre(false);
		}
		else
		{
			LiberaParentDaCamLivre();
		}
	}

	public void LiberaParentDaCamLivre(bool ehPraLiberar = true)
	{
		if (ehPraLiberar)
		{
			Camera.main.gameObject.transform.parent = null;
		}
		else
		{
			try
			{
				Camera.main.gameObject.transform.SetParent(Target);
			}
			catch { }
		}
	}

	void RotacionaCameraComMouseLivre()
	{
		if (MEPCONTROL.apertandoTeclaModificadoraGeral())
		{
			return;
		}
		yaw += speedH * Input.GetAxis(strMouseX);
		pitch -= speedV * Input.GetAxis(strMouseY);
		this.transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);

	}

	void RotacionaCameraComSetasProsLados()
	{
		if (Input.GetKeyUp(KeyCode.LeftArrow))
		{
			transform.Rotate(new Vector3(0, -15, 0));
		}
		else if (Input.GetKeyUp(KeyCode.RightArrow))
		{
			transform.Rotate(new Vector3(0, 15, 0));
		}
	}

	public void RotacionaPraEsquerda()
	{
		if (MEP_SelCamera == TipoCamera.camInterna || MEP_SelCamera == TipoCamera.camSalao)
		{
			this.transform.parent.Rotate(new Vector3(0, -40, 0));
		}
	}
	public void RotacionaPraDireita()
	{
		if (MEP_SelCamera == TipoCamera.camInterna || MEP_SelCamera == TipoCamera.camSalao)
		{
			this.transform.parent.Rotate(new Vector3(0, 40, 0));
		}
	}
	public void RotacionaPraCima()
	{
		if (MEP_SelCamera == TipoCamera.camInterna || MEP_SelCamera == TipoCamera.camSalao)
		{
			this.transform.parent.Rotate(new Vector3(5, 0, 0));
		}
	}
	public void RotacionaPraBaixo()
	{
		if (MEP_SelCamera == TipoCamera.camInterna || MEP_SelCamera == TipoCamera.camSalao)
		{
			this.transform.parent.Rotate(new Vector3(-5, 0, 0));
		}
	}

	void RotacionaCameraComSetasPraCimaBaixo()
	{
		if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			transform.Rotate(new Vector3(-15, 0, 0));
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			transform.Rotate(new Vector3(15, 0, 0));
		}
	}

	void ProcessaGiroCamera()
	{
		switch (CyveviaMobileControls.tipoControleEscolhido)
		{
			case CyveviaMobileControls.tdsControles.teclado:
				if (Input.GetKey(KeyCode.LeftShift) || Input.GetMouseButton(2))
				{
					RotacionaCameraComMouseLivre();
				}
				break;
			case CyveviaMobileControls.tdsControles.tecladoNumerico:
				if (Input.GetKey(KeyCode.LeftShift) || Input.GetMouseButton(2))
				{
					RotacionaCameraComMouseLivre();
				}
				RotacionaCameraComSetasProsLados();
				RotacionaCameraComSetasPraCimaBaixo();
				break;
			case CyveviaMobileControls.tdsControles.mouse:
				if (Input.GetKey(KeyCode.LeftShift) || Input.GetMouseButton(2))
				{
					RotacionaCameraComMouseLivre();
				}
				RotacionaCameraComSetasProsLados();
				RotacionaCameraComSetasPraCimaBaixo();
				break;
			case CyveviaMobileControls.tdsControles.mouseETeclado:
				if (Input.GetKey(KeyCode.LeftShift) || Input.GetMouseButton(2))
				{
					RotacionaCameraComMouseLivre();
				}
				RotacionaCameraComSetasProsLados();
				break;
			default:
				break;
		}
	}

	public void AlteraValorDistanciaDaCameraMobile()
	{
		valorDistanciaDaCameraExternaMobile = sliderZoomCamera.value;
	}

	void ProcessaGiroCameraExtMobile()
	{
		if (MEPCONTROL.apertandoTeclaModificadoraGeral())
		{
			return;
		}
		xAxis -= Joystick.InputDirection.x * 3;
		yAxis += Joystick.InputDirection.z / 3;

		if (yAxis > 10)
		{
			yAxis = 10;
		}
		if (yAxis < 1)
		{
			yAxis = 1;
		}

		rotationVector.y = Target.transform.eulerAngles.y + xAxis;

		float rotationDesiredAngle = rotationVector.y;
		float heightDesired = Target.transform.position.y + yAxis;
		float rotationAngle = transform.eulerAngles.y;
		float height = transform.position.y;

		rotationAngle = Mathf.LerpAngle(rotationAngle, rotationDesiredAngle, 3);
		height = Mathf.Lerp(height, heightDesired, 2);

		Quaternion currentRotation = Quaternion.Euler(0, rotationAngle, 0);
		transform.position = Target.transform.position;
		transform.position -= currentRotation * Vector3.forward * valorDistanciaDaCameraExternaMobile;
		transform.position = new Vector3(transform.position.x, height, transform.position.z);

		transform.LookAt(Target.transform);
	}
	void ProcessaGiroCameraIntMobile()
	{
		if (MEPCONTROL.apertandoTeclaModificadoraGeral())
		{
			return;
		}
		xAxisInt += Joystick.InputDirection.x;
		yAxisInt -= Joystick.InputDirection.z * 3;
		transform.localEulerAngles = new Vector3(yAxisInt, xAxisInt, 0);
	}

	void LateUpdate()
	{
		switch (MEP_SelCamera)
		{
			case TipoCamera.camInterna:
				ProcessaGiroCameraIntMobile();
				break;
			case TipoCamera.camSalao:
				ProcessaGiroCameraIntMobile();
				break;
			case TipoCamera.camExternaGiro:
				if (podeMoverCamera)
				{
					if (Target != null)
					{
						ProcessaGiroCameraExtMobile();
					}
				}
				break;
			case TipoCamera.camExternaLivre:

				ProcessaCameraLivre();
				break;
			default:
				break;
		}
	}

	public void ReposicionaOBusNoMeioDaTela()
	{
		RaycastHit hit;
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));

		if (Physics.Raycast(ray, out hit, 500))
		{
			LiberaParentDaCamLivre();
			Target.transform.position = new Vector3(hit.point.x, hit.point.y + 3, hit.point.z);

			Quaternion dirRotation = Quaternion.LookRotation(hit.point - this.transform.position);
			// Only the heading is kept, so the bus stands level.
			dirRotation = Quaternion.Euler(0, dirRotation.eulerAngles.y, 0);
			Target.transform.rotation = dirRotation;

		}
	}

	void ProcessaCameraLivre()
	{
		if (MEPCONTROL.apertandoAlt && Input.GetMouseButtonDown(0))
		{
			this.ReposicionaOBusNoMeioDaTela();
		}


		//Mouse Camera movimento
		if (MEPCONTROL.esconderControlesMobile)
		{
			lastMouse = Input.mousePosition - lastMouse;
			lastMouse = new Vector3(-lastMouse.y * camSens, lastMouse.x * camSens, 0);
			lastMouse = new Vector3(transform.eulerAngles.x + lastMouse.x, transform.eulerAngles.y + lastMouse.y, 0);
			transform.eulerAngles = lastMouse;
			lastMouse = Input.mousePosition;
			//Mouse  camera angle done.  
		}
		else
		{
			//Joystick
			yawFreeCam += speedH * Joystick.InputDirection.x;
			pitchFreeCam -= speedV * Joystick.InputDirection.z * 3;


			transform.eulerAngles = new Vector3(pitchFreeCam, yawFreeCam, 0.0f);
		}


		this.MoveCameraLivre(-1);

	}

	public void MoveCameraLivre(int tipoSentido)
	{
		Vector3 p = Vector3.zero;
		switch (tipoSentido)
		{
			case -1:

				//Keyboard commands
				p = GetBaseInput();
				break;
			case 4:
				p = p + new Vector3(-1, 0, 0);
				break;
			case 6:
				p = p + new Vector3(1, 0, 0);
				break;
			case 8:
				p = p + new Vector3(0, 0, 1);
				break;
			case 2:
				p = p + new Vector3(0, 0, -1);
				break;
			default:
				break;
		}


		if (MEPCONTROL.apertandoShift)
		{
			totalRun += Time.deltaTime;
			p = p * totalRun * shiftAdd;
			p.x = Mathf.Clamp(p.x, -maxShift, maxShift);
			p.y = Mathf.Clamp(p.y, -maxShift, maxShift);
			p.z = Mathf.Clamp(p.z, -maxShift, maxShift);
		}
		else if (MEPCONTROL.apertandoCtrl)
		{
			totalRun += Time.deltaTime;
			p = p * totalRun * ctrlAdd;
			p.x = Mathf.Clamp(p.x, -maxShift, maxShift);
			p.y = Mathf.Clamp(p.y, -maxShift, maxShift);
			p.z = Mathf.Clamp(p.z, -maxShift, maxShift);
		}
		else
		{
			totalRun = Mathf.Clamp(totalRun * 0.5f, 1f, 1000f);
			p = p * mainSpeed;
		}

		p = p * Time.deltaTime;
		Vector3 newPosition = transform.position;
		if (Input.GetKey(KeyCode.Space))
		{ //If player wants to move on X and Z axis only
			transform.Translate(p);
			newPosition.x = transform.position.x;
			newPosition.z = transform.position.z;
			transform.position = newPosition;
		}
		else
		{
			transform.Translate(p);
		}
	}

	private Vector3 GetBaseInput()
	{ //returns the basic values, if it's 0 than it's not active.
		Vector3 p_Velocity = new Vector3();
		if (Input.GetKey(KeyCode.W))
		{
			p_Velocity += new Vector3(0, 0, 1);
		}
		if (Input.GetKey(KeyCode.S))
		{
			p_Velocity += new Vector3(0, 0, -1);
		}
		if (Input.GetKey(KeyCode.A))
		{
			p_Velocity += new Vector3(-1, 0, 0);
		}
		if (Input.GetKey(KeyCode.D))
		{
			p_Velocity += new Vector3(1, 0, 0);
		}
		return p_Velocity;
	}

	float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
		{
			angle += 360;
		}
		if (angle > 360)
		{
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
