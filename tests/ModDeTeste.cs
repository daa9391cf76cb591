// Test helper: writes a hand-made mod bus into a test's data folder and points the prefs at it.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Tests
{
	static class ModDeTeste
	{
		// A hand-made 4x2 mod: main ini in mods/buses, its files under meubus/ (a .3ds with a body SK1, wheels WL1/WL2/WR1/WR2, a right door leaf 1R1 and a front sign TDE1).
		public static void EscreveMod(string data, string template = "4x2")
		{
			// All mod files go under mods/buses/meubus, with the main ini beside the folder.
			string bus = Path.Combine(data, "mods", "buses"), pasta = Path.Combine(bus, "meubus");
			foreach (var d in new[] { "skins", "textures", "sounds" }) Directory.CreateDirectory(Path.Combine(pasta, d));
			File.WriteAllBytes(Path.Combine(pasta, "onibus.3ds"), Modelo3ds());
			// A 2x2 texture for the model's material, and a 4x2 skin picture, so tests can tell
			// them apart by width.
			File.WriteAllBytes(Path.Combine(pasta, "textures", "lataria.png"), new Texture2D(2, 2).EncodeToPNG());
			File.WriteAllBytes(Path.Combine(pasta, "skins", "azul.png"), new Texture2D(4, 2).EncodeToPNG());
			File.WriteAllBytes(Path.Combine(pasta, "sounds", "buzina.wav"), Wav());
			// Every part ini is named from [config], and the template goes in [data].
			Ini(bus, "meubus.ini", "[mod]\nname=Meu Onibus\n[config]\nbaseDir=meubus\nmodels1=models.ini\nengine1auto=engine.ini\nwheels1=wheels.ini\nsounds1=sounds.ini\nseats1=seats.ini\n" +
				"[doors]\nrightdoor1=door1.ini\n[data]\ntemplate=" + template);
			Ini(pasta, "models.ini", "[part1_3ds]\nmodel1=onibus.3ds");
			Ini(pasta, "engine.ini", "[engine]\nidle_rpm=650\nmax_rpm=2400");
			Ini(pasta, "wheels.ini", string.Concat(new[] { "leftwheel1", "leftwheel2", "rightwheel1", "rightwheel2" }.Select(r => "[" + r + "]\nradius=0.52\n")));
			Ini(pasta, "sounds.ini", "[horn]\nfile=sounds/buzina.wav\n[blinkersButton]\nfile=sounds/buzina.wav\n[leftDoor1Open]\nfile=sounds/buzina.wav\n" +
				"[articulationOnFloor1]\nfile=sounds/buzina.wav\narticulated_part=2\n[blinkers]\nfile=sounds/buzina.wav\n[rightDoor1Open]\nfile=sounds/buzina.wav\n[turnEngineOn]\nfile=sounds/buzina.wav\n" +
				"[sound_manager]\nmax_rpm=2400\n" + Camada(1, "driverCam") + Camada(2, "allCams") + Camada(3, "allCams\nis_turbo=1"));
			Ini(pasta, "seats.ini", "[sitting1]\nposZ=1\n[standing1]\nposZ=0");
			// The door goes on articulated part 3 only for the biarticulated template, where
			// ModBusTests finds it under rootT2Tech.
			Ini(pasta, "door1.ini", "[rightdoor1]\ngetPathsFromModel=0\nanim_rotate_1=90\narticulated_part=" + (template == "biarticulated" ? 3 : 1));
			Ini(Path.Combine(pasta, "skins"), "azul.txt", "[skin]\nskin001=azul.png");
		}

		// An engine sound layer: volume 0.5 to 1 and pitch 0.5 to 2 over rpmRatio 0 to 1.
		static string Camada(int n, string quando) { return "[sound" + n + "]\nfile=sounds/buzina.wav\nv1x=0\nv1y=0.5\nv2x=1\nv2y=1\np1x=0\np1y=0.5\np2x=1\np2y=2\nwhenToPlay=" + quando + "\n"; }

		/// <summary>
		/// Adds a trailing newline, so the last key also ends a line.
		/// </summary>
		public static void Ini(string pasta, string nome, string texto) { File.WriteAllText(Path.Combine(pasta, nome), texto + "\n"); }

		static byte[] Wav()
		{
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			// RIFF size 36 + 800 is the file length minus 8. The header describes mono 16-bit
			// audio at 8000 Hz, a byte rate of 16000 and a block of 2 bytes.
			w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 800); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
			// 800 zero bytes are 400 silent samples, 0.05 seconds.
			w.Write(Encoding.ASCII.GetBytes("data")); w.Write(800); w.Write(new byte[800]);
			return ms.ToArray();
		}

		// .3ds chunks: id, length (header included), contents; Z is up in the file.
		static byte[] Bloco(ushort id, Action<BinaryWriter> conteudo)
		{
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			// The 6-byte header is a 2-byte id plus a 4-byte length written as 0. After the
			// contents, the total size is patched in at offset 2. An empty chunk is therefore 6
			// bytes long.
			w.Write(id); w.Write(0); conteudo(w); w.Flush();
			var b = ms.ToArray();
			BitConverter.GetBytes(b.Length).CopyTo(b, 2);
			return b;
		}

		/// <summary>
		/// Names are written null-terminated in ASCII.
		/// </summary>
		static byte[] Nome(string s) { return Encoding.ASCII.GetBytes(s + "\0"); }

		static byte[] Objeto(string nome, float x, float y, float z)
		{
			return Bloco(0x4000, o => { o.Write(Nome(nome)); o.Write(Bloco(0x4100, m => {
				// Three points around (x, y, z): (x-1, y, z), (x+1, y, z) and (x, y+2, z+1).
				m.Write(Bloco(0x4110, v => { v.Write((ushort)3); foreach (var p in new[] { x - 1, y, z, x + 1, y, z, x, y + 2, z + 1 }) v.Write(p); }));
				// One triangle 0, 1, 2 with a trailing 0, assigned to material "lataria" by the
				// name and index written after it.
				m.Write(Bloco(0x4120, f => { f.Write((ushort)1); foreach (var i in new ushort[] { 0, 1, 2, 0 }) f.Write(i); f.Write(Bloco(0x4130, g => { g.Write(Nome("lataria")); g.Write((ushort)1); g.Write((ushort)0); })); }));
				// Three texture coordinate pairs: (0,0), (1,0) and (0,1).
				m.Write(Bloco(0x4140, t => { t.Write((ushort)3); foreach (var p in new[] { 0f, 0f, 1f, 0f, 0f, 1f }) t.Write(p); }));
			})); });
		}

		static byte[] Modelo3ds()
		{
			var material = Bloco(0xAFFF, m => { m.Write(Bloco(0xA000, n => n.Write(Nome("lataria")))); m.Write(Bloco(0xA200, t => t.Write(Bloco(0xA300, a => a.Write(Nome("lataria.png")))))); });
			// The body sits at file z 1, spanning y 0 to 2 and z 1 to 2. With Z as up, its bounds
			// centre is (0, 1.5, 1).
			return Bloco(0x4D4D, r => r.Write(Bloco(0x3D3D, e => { e.Write(material); e.Write(Objeto("carroceria_SK1", 0, 0, 1));
				// Wheels at x ±1 and y ±3, then the door leaf and the front sign ahead of them,
				// all at z 0.
				foreach (var (peca, x, y) in new[] { ("WL1", -1f, 3f), ("WL2", -1f, -3f), ("WR1", 1f, 3f), ("WR2", 1f, -3f), ("porta_1R1", 1f, 4f), ("letreiro_TDE1", 0f, 5f) }) e.Write(Objeto(peca, x, y, 0)); })));
		}

		public static TestHost NoMapa(string onibus)
		{
			var h = new TestHost();
			EscreveMod(h.data);
			// Prefs pick the mod bus, the named main ini and the azul.txt skin. A missing ini name
			// can be passed for the failure test.
			CyveviaPrefs.SetInt("usarModBus", 1);
			CyveviaPrefs.SetString("onibusDaPasta", onibus);
			CyveviaPrefs.SetString("skinDoMod", "azul.txt");
			return h;
		}
	}
}
