using System;
using System.IO;
using System.Linq;
using System.Text;
using Cyvevia;
using UnityEngine;
using UnityEngine.SceneManagement;
using VehiclePhysics;
using Xunit;

namespace Tests
{
	public class ModBusTests
	{
		// A hand-made 4x2 mod: main ini in mods/buses, its files under meubus/ (a .3ds with a body SK1 and wheels WL1/WL2/WR1/WR2).
		internal static void EscreveMod(string data, string template = "4x2")
		{
			string bus = Path.Combine(data, "mods", "buses"), pasta = Path.Combine(bus, "meubus");
			foreach (var d in new[] { "skins", "textures", "sounds" }) Directory.CreateDirectory(Path.Combine(pasta, d));
			File.WriteAllBytes(Path.Combine(pasta, "onibus.3ds"), Modelo3ds());
			File.WriteAllBytes(Path.Combine(pasta, "textures", "lataria.png"), new Texture2D(2, 2).EncodeToPNG());
			File.WriteAllBytes(Path.Combine(pasta, "skins", "azul.png"), new Texture2D(4, 2).EncodeToPNG());
			File.WriteAllBytes(Path.Combine(pasta, "sounds", "buzina.wav"), Wav());
			Ini(bus, "meubus.ini", "[mod]\nname=Meu Onibus\n[config]\nbaseDir=meubus\nmodels1=models.ini\nengine1auto=engine.ini\nwheels1=wheels.ini\nsounds1=sounds.ini\nseats1=seats.ini\n" +
				"[doors]\nrightdoor1=door1.ini\n[data]\ntemplate=" + template);
			Ini(pasta, "models.ini", "[part1_3ds]\nmodel1=onibus.3ds");
			Ini(pasta, "engine.ini", "[engine]\nidle_rpm=650\nmax_rpm=2400");
			Ini(pasta, "wheels.ini", string.Concat(new[] { "leftwheel1", "leftwheel2", "rightwheel1", "rightwheel2" }.Select(r => "[" + r + "]\nradius=0.52\n")));
			Ini(pasta, "sounds.ini", "[horn]\nfile=sounds/buzina.wav\n[blinkersButton]\nfile=sounds/buzina.wav\n[leftDoor1Open]\nfile=sounds/buzina.wav\n" +
				"[articulationOnFloor1]\nfile=sounds/buzina.wav\narticulated_part=2");
			Ini(pasta, "seats.ini", "[sitting1]\nposZ=1\n[standing1]\nposZ=0");
			Ini(pasta, "door1.ini", "[rightdoor1]\ngetPathsFromModel=0\narticulated_part=" + (template == "biarticulated" ? 3 : 1));
			Ini(Path.Combine(pasta, "skins"), "azul.txt", "[skin]\nskin001=azul.png");
		}

		static void Ini(string pasta, string nome, string texto) { File.WriteAllText(Path.Combine(pasta, nome), texto + "\n"); }

		static byte[] Wav()
		{
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 800); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
			w.Write(Encoding.ASCII.GetBytes("data")); w.Write(800); w.Write(new byte[800]);
			return ms.ToArray();
		}

		// .3ds chunks: id, length (header included), contents; Z is up in the file.
		static byte[] Bloco(ushort id, Action<BinaryWriter> conteudo)
		{
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write(id); w.Write(0); conteudo(w); w.Flush();
			var b = ms.ToArray();
			BitConverter.GetBytes(b.Length).CopyTo(b, 2);
			return b;
		}

		static byte[] Nome(string s) { return Encoding.ASCII.GetBytes(s + "\0"); }

		static byte[] Objeto(string nome, float x, float y, float z)
		{
			return Bloco(0x4000, o => { o.Write(Nome(nome)); o.Write(Bloco(0x4100, m => {
				m.Write(Bloco(0x4110, v => { v.Write((ushort)3); foreach (var p in new[] { x - 1, y, z, x + 1, y, z, x, y + 2, z + 1 }) v.Write(p); }));
				m.Write(Bloco(0x4120, f => { f.Write((ushort)1); foreach (var i in new ushort[] { 0, 1, 2, 0 }) f.Write(i); f.Write(Bloco(0x4130, g => { g.Write(Nome("lataria")); g.Write((ushort)1); g.Write((ushort)0); })); }));
				m.Write(Bloco(0x4140, t => { t.Write((ushort)3); foreach (var p in new[] { 0f, 0f, 1f, 0f, 0f, 1f }) t.Write(p); }));
			})); });
		}

		static byte[] Modelo3ds()
		{
			var material = Bloco(0xAFFF, m => { m.Write(Bloco(0xA000, n => n.Write(Nome("lataria")))); m.Write(Bloco(0xA200, t => t.Write(Bloco(0xA300, a => a.Write(Nome("lataria.png")))))); });
			return Bloco(0x4D4D, r => r.Write(Bloco(0x3D3D, e => { e.Write(material); e.Write(Objeto("carroceria_SK1", 0, 0, 1));
				foreach (var (roda, x, y) in new[] { ("WL1", -1f, 3f), ("WL2", -1f, -3f), ("WR1", 1f, 3f), ("WR2", 1f, -3f) }) e.Write(Objeto(roda, x, y, 0)); })));
		}

		static TestHost NoMapa(string onibus)
		{
			var h = new TestHost();
			EscreveMod(h.data);
			CyveviaPrefs.SetInt("usarModBus", 1);
			CyveviaPrefs.SetString("onibusDaPasta", onibus);
			CyveviaPrefs.SetString("skinDoMod", "azul.txt");
			return h;
		}

		[Fact]
		public void AHandMadeModBusLoadsIntoTheMapAtTheDefaultEntryPointWiredToCameraAndControls()
		{
			var h = NoMapa("meubus.ini");
			h.Run("call SceneManager.LoadScene Aricanduva", "frames 40");
			var bus = UnityEngine.Object.FindObjectOfType<CarregaBusNoInicio>().busJogavel;
			var ep = GameObject.Find("Entrypoints/DEFAULT").transform;
			Assert.Equal("meubus.ini", bus.name);
			Assert.Same(ep, CarregaBusNoInicio.entryPointPraPosicionar);
			Assert.Equal(ep.position, bus.transform.position);
			Assert.Same(bus.transform, Camera.main.GetComponent<MouseOrbitCSHARP>().Target);
			Assert.Same(bus, UnityEngine.Object.FindObjectOfType<CyveviaMobileControls>().busaoJogador);

			var corpo = bus.GetComponentsInChildren<MeshRenderer>().Single(r => r.name == "carroceria_SK1");
			Assert.Equal(4, corpo.sharedMaterial.mainTexture.width);
			Assert.Equal(new Vector3(0f, 1.5f, 1f), corpo.GetComponent<MeshFilter>().sharedMesh.bounds.center);
			var s = bus.GetComponent<SetupModsCyveviaBus>();
			Assert.Equal("WR2", s.parentRightWheel2.GetChild(0).name);
			Assert.Equal(2, s.parentRightWheel2.GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture.width);
			Assert.All(bus.GetComponentsInChildren<VPWheelCollider>(), w => Assert.Equal(0.52f, w.radius));
			var vp = bus.GetComponent<VPVehicleController>();
			Assert.Equal((650f, 2400f), (vp.engine.idleRpm, vp.engine.maxRpm));
			var c = bus.GetComponent<CYVEVIAControlesBus>();
			Assert.Equal("buzina", c.ASsomBuzina.clip.name);
			Assert.NotNull(c.ASsomBotaoSetas);
			Assert.NotNull(c.ASsomPortaEsq1Abre);
			var portas = bus.GetComponent<CYVEVIACtrlPortasPeds>();
			Assert.True(portas.pedsSentados.Single().GetComponent<lugarNoBusao>().ehSentado);
			Assert.False(portas.pedsEmPe.Single().GetComponent<lugarNoBusao>().ehSentado);
			Assert.Null(audioDemo.instance);
		}

		[Fact]
		public void AMissingMainIniGoesBackToTheStartAndAModelThatDoesNotImportGivesNoBus()
		{
			var h = NoMapa("naoexiste.ini");
			h.Run("call SceneManager.LoadScene Aricanduva", "frames 3");
			Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

			File.WriteAllText(Path.Combine(h.data, "mods", "buses", "meubus", "onibus.3ds"), "isto nao eh um 3ds");
			CyveviaPrefs.SetString("onibusDaPasta", "meubus.ini");
			var log = new StringWriter();
			var console = Console.Out;
			Console.SetOut(log);
			try { h.Run("call SceneManager.LoadScene Aricanduva", "frames 3"); }
			finally { Console.SetOut(console); }
			Assert.Null(UnityEngine.Object.FindObjectOfType<CarregaBusNoInicio>().busJogavel);
			Assert.Contains("ERRO GRAVE AO CARREGAR O MOD!", log.ToString());
		}

		[Fact]
		public void TheTemplateChoosesTheBaseAndADonorOnlyTemplateStillLoadsWithTheDemoAudio()
		{
			var h = NoMapa("meubus.ini");
			h.Run("call SceneManager.LoadScene Aricanduva", "frames 3");
			GameObject Carrega(string template)
			{
				EscreveMod(h.data, template);
				return new GameObject().AddComponent<CarregaModBusV1>().LoadBusModV1("meubus.ini", "azul.txt");
			}

			Assert.Equal(6, Carrega("6x2").GetComponentsInChildren<VPWheelCollider>().Length);
			Assert.Null(audioDemo.instance);
			Assert.Null(Carrega("9x9"));

			var biarticulado = Carrega("biarticulated");
			h.Run("frames 1");
			var s = biarticulado.GetComponent<SetupModsCyveviaBus>();
			Assert.Equal(8, biarticulado.GetComponentsInChildren<VPWheelCollider>().Length);
			Assert.NotNull(audioDemo.instance);
			Assert.Same(s.rootT2Tech, biarticulado.GetComponent<CYVEVIACtrlPortasPeds>().PortasDireitas.Single().transform.parent);
			Assert.NotNull(s.rootT1Tech.GetComponentInChildren<triggerSanfona>().ASsomSanfonaRaspando);
		}
	}
}
