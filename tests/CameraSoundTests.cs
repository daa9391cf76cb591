using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static MouseOrbitCSHARP;
using static Tests.ModDeTeste;

namespace Tests
{
	public class CameraSoundTests
	{
		// The mod bus in the map scene; gives the bus.
		static GameObject Carrega(TestHost h)
		{
			h.Abre("Aricanduva", "frames 40");
			return UnityEngine.Object.FindObjectOfType<CarregaBusNoInicio>().busJogavel;
		}

		static void ComTecla(TestHost h, string tecla, string comando)
		{
			Input.Press(tecla);
			h.Run(comando);
			Input.Release(tecla);
		}

		[Fact]
		public void TheCameraKeyCyclesDriverCabinAndOrbitAndTheFreeCameraFliesAndPlacesTheBus()
		{
			var h = NoMapa("meubus.ini");
			var bus = Carrega(h);
			var cam = Camera.main.GetComponent<MouseOrbitCSHARP>();
			(cam.objBusaoCamF1, cam.objBusaoCamCompleto) = (new GameObject("meshF1"), new GameObject("meshCompleto"));
			var motorista = bus.transform.Find("CamPos/CabecaMotorista/Motorista");
			(Transform, bool, bool) Vista() { return (cam.transform.parent, cam.objBusaoCamF1.activeSelf, MEPCONTROL.ehCameraInterna); }

			h.Run("hold Camera1 1", "call CyveviaMobileControls.ClicouSeta 4");
			Assert.Equal((TipoCamera.camInterna, (motorista, true, true)), (MEP_SelCamera, Vista()));
			Assert.Equal(320f, motorista.localEulerAngles.y, 1);
			h.Run("hold Camera1 1");
			Assert.Equal((TipoCamera.camSalao, (bus.transform.Find("CamPos/Tras"), false, false)), (MEP_SelCamera, Vista()));
			h.Run("hold Camera1 1", "set Joystick.InputDirection 1,0,0", "set Joystick.InputDirection 0,0,0", "set MouseOrbitCSHARP.sliderZoomCamera 20");
			Assert.Equal((TipoCamera.camExternaGiro, (bus.transform, false, false)), (MEP_SelCamera, Vista()));
			// The orbit: the joystick turns it 3 degrees a frame, the zoom slider sets its distance.
			var fora = Vector3.ProjectOnPlane(cam.transform.position - bus.transform.position, Vector3.up);
			Assert.Equal((357f, 20f), ((float)Math.Round(cam.transform.eulerAngles.y, 2), (float)Math.Round(fora.magnitude, 3)));
			// A mod bus has no dashboard cameras: modifier + 1 falls back to the driver's seat, which looks ahead again.
			ComTecla(h, "LeftControl", "key Alpha1");
			Assert.Equal((TipoCamera.camInterna, motorista), (MEP_SelCamera, cam.transform.parent));
			Assert.Equal(0f, motorista.localEulerAngles.y);

			h.Run("call CyveviaMobileControls.ClicouFreeCameraLivre");
			var antes = cam.transform.position;
			h.Run("hold W 30");
			Assert.Equal(0f, Vector3.Distance(antes + new Vector3(0f, 0f, 10f), cam.transform.position), 3);
			// Shift: 100 units a second, times 1 + the seconds it is held.
			ComTecla(h, "LeftShift", "hold W 30");
			Assert.Equal(antes.z + 10f + 151.67f, cam.transform.position.z, 1);
			var parede = new GameObject("parede").AddComponent<BoxCollider>();
			(parede.transform.position, parede.size) = (cam.transform.position + new Vector3(0f, 0f, 50f), new Vector3(20f, 20f, 1f));
			ComTecla(h, "LeftAlt", "key Mouse0");
			Assert.Equal(0f, Vector3.Distance(cam.transform.position + new Vector3(0f, 3f, 49.5f), bus.transform.position), 3);
			// Looking down at the ground to the east: the bus takes the heading and stands level.
			UnityEngine.Object.Destroy(parede.gameObject);
			var chao = new GameObject("chao").AddComponent<BoxCollider>();
			(chao.transform.position, chao.size) = (cam.transform.position - new Vector3(0f, 30f, 0f), new Vector3(500f, 1f, 500f));
			// The joystick turns the free camera 2 degrees a frame and tilts it 6 times its z: 45 frames give yaw 90, pitch 30.
			h.Run("set Joystick.InputDirection 1,0,-0.1111111", "frames 44", "set Joystick.InputDirection 0,0,0");
			ComTecla(h, "LeftAlt", "key Mouse0");
			Assert.Equal(0f, Vector3.Distance(new Vector3(0f, 90f, 0f), bus.transform.eulerAngles), 2);
		}

		[Fact]
		public void TheEngineFeedsItsLayersWhosePitchRisesWithThrottleAndAllFallSilentWithTheEngineOff()
		{
			var h = NoMapa("meubus.ini");
			var camadas = Carrega(h).GetComponentsInChildren<MepSomMotor>();
			var som = camadas[1].GetComponent<AudioSource>();
			Assert.Equal(new[] { "sound1", "sound2" }, camadas.Select(c => c.name));
			h.Run("call CyveviaMobileControls.EscolhaControlesAlterou 10", "call CyveviaMobileControls.TocaLigaDesligaOnibus", "call CyveviaMobileControls.TocaMarchaN");
			// Pitch 0.5 to 2 and volume 0.5 to 1 over rpm / max_rpm: idle 650 of 2400, then full throttle in neutral.
			Assert.Equal((0.5f + 1.5f * 650f / 2400f, 0.5f + 0.5f * 650f / 2400f), (som.pitch, som.volume));
			h.Run("axis JoyThrottle 1", "frames 10");
			Assert.Equal((2f, 1f, true), (som.pitch, som.volume, som.isPlaying));
			// No speed needle: the speed ratio is over the loader's default top of the dial, 120 km/h.
			h.Run("call CyveviaMobileControls.TocaMarchaD", "frames 60");
			var motor = camadas[0].GetComponentInParent<Cyvevia.CYVEVIAControlesBus>();
			Assert.Equal(motor.speedkmh / 120f, motor.scriptRES.speedRatio, 3);
			h.Run("axis JoyThrottle 0", "call CyveviaMobileControls.TocaLigaDesligaOnibus");
			Assert.All(camadas, c => Assert.Equal((false, 0f), (c.GetComponent<AudioSource>().isPlaying, c.GetComponent<AudioSource>().volume)));
		}

		[Fact]
		public void ADriverCamLayerIsHeardFromTheDriversSeatAndDashboardOnlyAndTheChosenTurboEverywhere()
		{
			var h = NoMapa("meubus.ini");
			CyveviaPrefs.SetInt("useTurboAudio", 1);
			var sons = Carrega(h).GetComponentsInChildren<MepSomMotor>().Select(c => c.GetComponent<AudioSource>()).ToArray();
			h.Run("call CyveviaMobileControls.TocaLigaDesligaOnibus");
			string Ouvidos(TipoCamera modo)
			{
				MEP_SelCamera = modo;
				h.Run("frames 1");
				return modo + ":" + string.Concat(sons.Select(s => s.isPlaying ? "1" : "0"));
			}
			Assert.Equal("camInterna:111 camSalao:011 camExternaGiro:011 camExternaLivre:011 camExternaMouseLivre:011 camBotoesPainel:111",
				string.Join(" ", Enum.GetValues<TipoCamera>().Select(Ouvidos)));
		}
	}
}
