/*
 * Tests that drive the mod bus written by ModDeTeste on the map, through the host's key, axis and
 * call commands. They check speed, position, doors, sounds and engine rpm. Each test first turns
 * the engine on, because throttle alone does not move the bus.
 */
using Cyvevia;
using UnityEngine;
using VehiclePhysics;
using Xunit;
using static Tests.ModDeTeste;

namespace Tests
{
	public class DriveTests
	{
		// The mod bus in the map scene, driven from the keyboard; gives the bus.
		static GameObject NoVolante(TestHost h)
		{
			// Forty frames let the map loader place the bus before controls are chosen.
			h.Abre("Aricanduva", "frames 40", "call CyveviaMobileControls.EscolhaControlesAlterou 4");
			return Object.FindObjectOfType<CarregaBusNoInicio>().busJogavel;
		}

		[Fact]
		public void TheModBusStartsDrivesBrakesBlinksOpensItsDoorReversesAndHonks()
		{
			var h = NoMapa("meubus.ini");
			var bus = NoVolante(h);
			var c = bus.GetComponent<CYVEVIAControlesBus>();
			h.Run("call CyveviaMobileControls.TocaLigaDesligaOnibus", "hold KeyThrottle 100");
			// Speed is checked three ways: the controller value, the bus position and the HUD
			// text.
			Assert.True(c.speedkmh > 10f && bus.transform.position.z > 5f && int.Parse(FPSDisplayNovo.instance.txtVelocidade.text) > 10);
			h.Run("hold KeyBrake 40");
			Assert.True(c.tahParado);

			var seta = bus.GetComponent<SetupModsCyveviaBus>().parentSetaDireita.gameObject;
			h.Run("call CyveviaMobileControls.ToqueSetaDireita");
			bool antes = seta.activeSelf;
			// Within 24 frames the right blinker has toggled, so its visible state differs.
			h.Run("frames 24");
			Assert.NotEqual(antes, seta.activeSelf);

			var folha = bus.GetComponent<CYVEVIACtrlPortasPeds>().PortasDireitas[0].objPortaFolha1[0];
			h.Run("call CyveviaMobileControls.TocaPortaDir1", "frames 30");
			// The leaf turns to 90 degrees, from anim_rotate_1=90 in door1.ini. A second press
			// brings it back to 0.
			Assert.Equal(90f, folha.localEulerAngles.y, 2);
			Assert.True(c.ASsomPorta1Abre.isPlaying);
			h.Run("call CyveviaMobileControls.TocaPortaDir1", "frames 30");
			Assert.Equal(0f, folha.localEulerAngles.y, 2);

			float z = bus.transform.position.z;
			h.Run("call CyveviaMobileControls.TocaMarchaR", "hold KeyThrottle 30");
			Assert.True(bus.transform.position.z < z);
			h.Run("set Buzina.buzinaTocando true");
			Assert.True(c.ASsomBuzina.isPlaying);
			h.Run("set Buzina.buzinaTocando false");
			Assert.False(c.ASsomBuzina.isPlaying);

			// The mouse's shaped values: near the centre the steering is 0.3 of the offset.
			h.Run("call CyveviaMobileControls.EscolhaControlesAlterou 5", "set Input.mousePosition 672,360,0");
			// 0.015 is 0.3 times an offset of 0.05.
			Assert.Equal(0.015f, CyveviaMobileControls.inputVolante, 4);
		}

		[Fact]
		public void TheLimiterCutsThrottleAboveTheLimit()
		{
			var h = NoMapa("meubus.ini");
			var c = NoVolante(h).GetComponent<CYVEVIAControlesBus>();
			(c.temLimitadorDeVelocidade, c.speedLimit) = (true, 8f);
			h.Run("call CyveviaMobileControls.TocaLigaDesligaOnibus", "hold KeyThrottle 150");
			// The range allows a little overshoot above the 8 km/h limit.
			Assert.InRange(c.speedkmh, 7f, 8.5f);
		}

		[Fact]
		public void TheHandbrakeAndAStoppedEngineKeepTheBusStillUnderThrottle()
		{
			var h = NoMapa("meubus.ini");
			var bus = NoVolante(h);
			// With the handbrake on, 30 frames of throttle leave the bus at z 0.
			h.Run("call CyveviaMobileControls.TocaLigaDesligaOnibus", "call CyveviaMobileControls.TocaFreioDeMao", "hold KeyThrottle 30");
			Assert.Equal(0f, bus.transform.position.z);
			// The second calls release the handbrake and turn the engine off. The bus still does
			// not move, and rpm is 0.
			h.Run("call CyveviaMobileControls.TocaFreioDeMao", "call CyveviaMobileControls.TocaLigaDesligaOnibus", "hold KeyThrottle 30");
			Assert.Equal((0f, 0f), (bus.transform.position.z, bus.GetComponent<VPVehicleController>().rpm));
		}
	}
}
