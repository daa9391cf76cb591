// Test helper: a host started on a fresh data folder, its commands' output captured.
using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public sealed class TestHost
	{
		public readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		readonly StringWriter output = new StringWriter();
		GameHost host;

		public TestHost() { Restart(); }

		/// <summary>A new start of the program on the same data folder.</summary>
		public void Restart()
		{
			host = new GameHost(output);
			host.Start(data);
		}

		/// <summary>Runs the commands and gives back what they printed.</summary>
		public string Run(params string[] commands)
		{
			output.GetStringBuilder().Clear();
			foreach (var c in commands) host.Execute(c);
			return output.ToString();
		}

		/// <summary>Opens a scene from the test's own code (no command reaches SceneManager), then runs the commands.</summary>
		public string Abre(string cena, params string[] commands)
		{
			SceneManager.LoadScene(cena);
			return Run(commands.Prepend("frames 1").ToArray());
		}
	}
}
