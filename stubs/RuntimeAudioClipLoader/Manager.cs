// Stand-in for the Runtime AudioClip Loader asset: checks a sound file (WAV PCM 8/16 bit here, Ogg Vorbis through NVorbis, MP3 through NLayer) and gives an AudioClip named after it.
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace RuntimeAudioClipLoader
{
	public static class Manager
	{
		// A file that is missing or cannot be read as sound gives null.
		public static AudioClip Load(string filePath, bool doStream, bool loadInBackground, bool useCache)
		{
			try
			{
				int channels, frequency;
				long samples;
				byte[] bytes = File.ReadAllBytes(filePath);
				string magic = Encoding.ASCII.GetString(bytes, 0, Math.Min(4, bytes.Length));
				if (magic == "RIFF")
				{
					if (!ReadWav(bytes, out channels, out frequency, out samples))
						return null;
				}
				else if (magic == "OggS")
				{
					using (var vorbis = new NVorbis.VorbisReader(filePath))
					{
						channels = vorbis.Channels;
						frequency = vorbis.SampleRate;
						samples = vorbis.TotalSamples;
					}
				}
				else if (magic.StartsWith("ID3") || bytes.Length > 1 && bytes[0] == 0xFF && (bytes[1] & 0xE0) == 0xE0)
				{
					using (var mpeg = new NLayer.MpegFile(filePath))
					{
						channels = mpeg.Channels;
						frequency = mpeg.SampleRate;
						samples = frequency > 0 ? (long)Math.Round(mpeg.Duration.TotalSeconds * frequency) : 0;
					}
				}
				else
					return null;
				if (channels <= 0 || frequency <= 0 || samples <= 0)
					return null;
				return new AudioClip { name = Path.GetFileNameWithoutExtension(filePath), channels = channels, frequency = frequency, samples = (int)samples };
			}
			catch (Exception)
			{
				return null;
			}
		}

		// RIFF/WAVE with a PCM "fmt " chunk of 8 or 16 bits; samples are counted per channel.
		static bool ReadWav(byte[] b, out int channels, out int frequency, out long samples)
		{
			channels = frequency = 0;
			samples = 0;
			int bits = 0;
			if (b.Length < 12 || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
				return false;
			for (int p = 12; p + 8 <= b.Length; )
			{
				string id = Encoding.ASCII.GetString(b, p, 4);
				int size = BitConverter.ToInt32(b, p + 4);
				if (id == "fmt ")
				{
					if (BitConverter.ToInt16(b, p + 8) != 1)
						return false;
					channels = BitConverter.ToInt16(b, p + 10);
					frequency = BitConverter.ToInt32(b, p + 12);
					bits = BitConverter.ToInt16(b, p + 22);
				}
				else if (id == "data")
				{
					if ((bits != 8 && bits != 16) || channels <= 0)
						return false;
					samples = Math.Min(size, b.Length - p - 8) / (channels * bits / 8);
					return true;
				}
				p += 8 + size + (size & 1);
			}
			return false;
		}
	}
}
