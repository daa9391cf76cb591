/*
 * Tests for loading the mod bus that ModDeTeste writes. They cover the full map load, a missing or
 * unreadable mod, and direct LoadBusModV1 calls under different templates. The checks trace each
 * ini value to where it ends up: textures, wheels, engine, sounds, seats and doors. Templates set
 * the number of wheel colliders and whether audioDemo exists.
 */
using System;
using System.IO;
using System.Linq;
using Cyvevia;
using UnityEngine;
using UnityEngine.SceneManagement;
using VehiclePhysics;
using Xunit;
using static Tests.ModDeTeste;

namespace Tests
{
	public class ModBusTests
	{
		[Fact]
		public void AHandMadeModBusLoadsIntoTheMapAtTheDefaultEntryPointWiredToCameraAndControls()
		{
			var h = NoMapa("meubus.ini");
			h.Abre("Aricanduva", "frames 40");
			var bus = UnityEngine.Object.FindObjectOfType<CarregaBusNoInicio>().busJogavel;
			var ep = GameObject.Find("Entrypoints/DEFAULT").transform;
			Assert.Equal("meubus.ini", bus.name);
			Assert.Same(ep, CarregaBusNoInicio.entryPointPraPosicionar);
			// The bus is placed exactly at the DEFAULT entry point and wired to the camera target
			// and controls.
			Assert.Equal(ep.position, bus.transform.position);
			Assert.Same(bus.transform, Camera.main.GetComponent<MouseOrbitCSHARP>().Target);
			Assert.Same(bus, UnityEngine.Object.FindObjectOfType<CyveviaMobileControls>().busaoJogador);

			var corpo = bus.GetComponentsInChildren<MeshRenderer>().Single(r => r.name == "carroceria_SK1");
			// Width 4 is the skin picture azul.png. The body's bounds centre comes from the model
			// triangle once file Z becomes up.
			Assert.Equal(4, corpo.sharedMaterial.mainTexture.width);
			Assert.Equal(new Vector3(0f, 1.5f, 1f), corpo.GetComponent<MeshFilter>().sharedMesh.bounds.center);
			var s = bus.GetComponent<SetupModsCyveviaBus>();
			Assert.Equal("WR2", s.parentRightWheel2.GetChild(0).name);
			// Width 2 is textures/lataria.png, the material texture named in the model.
			Assert.Equal(2, s.parentRightWheel2.GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture.width);
			// Every wheel collider takes the 0.52 radius from wheels.ini.
			Assert.All(bus.GetComponentsInChildren<VPWheelCollider>(), w => Assert.Equal(0.52f, w.radius));
			var vp = bus.GetComponent<VPVehicleController>();
			Assert.Equal((650f, 2400f), (vp.engine.idleRpm, vp.engine.maxRpm));
			var c = bus.GetComponent<CYVEVIAControlesBus>();
			Assert.Equal("buzina", c.ASsomBuzina.clip.name);
			Assert.NotNull(c.ASsomBotaoSetas);
			Assert.NotNull(c.ASsomPortaEsq1Abre);
			var portas = bus.GetComponent<CYVEVIACtrlPortasPeds>();
			// seats.ini gives one sitting and one standing place.
			Assert.True(portas.pedsSentados.Single().GetComponent<lugarNoBusao>().ehSentado);
			Assert.False(portas.pedsEmPe.Single().GetComponent<lugarNoBusao>().ehSentado);
			// The 4x2 template leaves audioDemo unset.
			Assert.Null(audioDemo.instance);
		}

		[Fact]
		public void AMissingMainIniGoesBackToTheStartAndAModelThatDoesNotImportGivesNoBus()
		{
			var h = NoMapa("naoexiste.ini");
			h.Abre("Aricanduva", "frames 3");
			// A main ini that does not exist sends the game back to scene 0.
			Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

			// The model file is overwritten with text that is not a 3ds file.
			File.WriteAllText(Path.Combine(h.data, "mods", "buses", "meubus", "onibus.3ds"), "isto nao eh um 3ds");
			CyveviaPrefs.SetString("onibusDaPasta", "meubus.ini");
			var log = new StringWriter();
			var console = Console.Out;
			// Console output is captured to read the loader's error. It is restored in finally,
			// even if Abre throws.
			Console.SetOut(log);
			try { h.Abre("Aricanduva", "frames 3"); }
			finally { Console.SetOut(console); }
			Assert.Null(UnityEngine.Object.FindObjectOfType<CarregaBusNoInicio>().busJogavel);
			Assert.Contains("ERRO GRAVE AO CARREGAR O MOD!", log.ToString());
		}

		[Fact]
		public void TheTemplateChoosesTheBaseAndADonorOnlyTemplateStillLoadsWithTheDemoAudio()
		{
			var h = NoMapa("meubus.ini");
			h.Abre("Aricanduva", "frames 3");
			// Rewrites the mod with the given template and loads it directly, skipping the map
			// loader.
			GameObject Carrega(string template)
			{
				EscreveMod(h.data, template);
				return new GameObject().AddComponent<CarregaModBusV1>().LoadBusModV1("meubus.ini", "azul.txt");
			}

			// 6x2 gives six wheel colliders, though wheels.ini lists four wheels.
			Assert.Equal(6, Carrega("6x2").GetComponentsInChildren<VPWheelCollider>().Length);
			Assert.Null(audioDemo.instance);
			// An unknown template yields no bus.
			Assert.Null(Carrega("9x9"));

			var biarticulado = Carrega("biarticulated");
			// audioDemo is checked only after one frame passes.
			h.Run("frames 1");
			var s = biarticulado.GetComponent<SetupModsCyveviaBus>();
			Assert.Equal(8, biarticulado.GetComponentsInChildren<VPWheelCollider>().Length);
			Assert.NotNull(audioDemo.instance);
			Assert.Same(s.rootT2Tech, biarticulado.GetComponent<CYVEVIACtrlPortasPeds>().PortasDireitas.Single().transform.parent);
			// articulationOnFloor1 is set to articulated part 2, and its sound lands on the
			// triggerSanfona under rootT1Tech.
			Assert.NotNull(s.rootT1Tech.GetComponentInChildren<triggerSanfona>().ASsomSanfonaRaspando);
		}
	}
}
