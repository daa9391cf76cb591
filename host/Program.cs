// The start: plays the engine player's part for the game in src/ and reads typed commands.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		/// <summary>The data folder (Application.persistentDataPath) comes from GAME_DATA_PATH, else ./data.</summary>
		public static int Main()
		{
			string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
			var host = new GameHost(Console.Out);
			host.Start(string.IsNullOrEmpty(data) ? Path.Combine(Environment.CurrentDirectory, "data") : data);
			host.Run(Console.In);
			return 0;
		}
	}
}
