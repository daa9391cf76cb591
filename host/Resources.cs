// The host's Resources folder: the prefabs and assets that the game loads by path, built by src/RecursosDoJogo and src/PrefabsPedsAI.
using UnityEngine;

namespace Host
{
	public sealed partial class GameHost
	{
		/// <summary>
		/// Start calls this after the scenes are registered and before scene 0 loads, so each path
		/// below is in place before any game script runs. Each call pairs a load path with the
		/// builder method itself, passed as a delegate rather than as an object built here.
		/// </summary>
		static void RegisterResources()
		{
			Resources.Register("baseBusMod4x2", RecursosDoJogo.BaseBusMod4x2);
			Resources.Register("baseBusMod4x2forwarddrive", RecursosDoJogo.BaseBusMod4x2forwarddrive);
			Resources.Register("baseBusMod4x4", RecursosDoJogo.BaseBusMod4x4);
			Resources.Register("baseBusMod6x2", RecursosDoJogo.BaseBusMod6x2);
			Resources.Register("baseBusMod6x2semdirecional", RecursosDoJogo.BaseBusMod6x2semdirecional);
			Resources.Register("baseBusMod8x2", RecursosDoJogo.BaseBusMod8x2);
			Resources.Register("baseBusMod8x2semdirecional", RecursosDoJogo.BaseBusMod8x2semdirecional);
			Resources.Register("baseBusModArticPuller", RecursosDoJogo.BaseBusModArticPuller);
			Resources.Register("baseBusModArticPusher", RecursosDoJogo.BaseBusModArticPusher);
			Resources.Register("baseBusModArticUDA", RecursosDoJogo.BaseBusModArticUDA);
			Resources.Register("baseBusModBiartic", RecursosDoJogo.BaseBusModBiartic);
			Resources.Register("baseBusModCarreta4x2_2eixost1", RecursosDoJogo.BaseBusModCarreta4x2_2eixost1);
			Resources.Register("baseBusModCarreta4x2_3eixost1", RecursosDoJogo.BaseBusModCarreta4x2_3eixost1);
			Resources.Register("baseBusModCarreta6x2_2eixost1", RecursosDoJogo.BaseBusModCarreta6x2_2eixost1);
			Resources.Register("baseBusModCarreta6x2_3eixost1", RecursosDoJogo.BaseBusModCarreta6x2_3eixost1);
			Resources.Register("baseBusModCarreta6x4_2eixost1", RecursosDoJogo.BaseBusModCarreta6x4_2eixost1);
			Resources.Register("baseBusModCarreta6x4_3eixost1", RecursosDoJogo.BaseBusModCarreta6x4_3eixost1);
			Resources.Register("audioDemo", RecursosDoJogo.AudioDemo);
			// Paths under a folder keep the folder name and a slash, so the key is the whole path,
			// as in acessoriosRT/QuadLuzes.
			Resources.Register("acessoriosRT/QuadLuzes", RecursosDoJogo.QuadLuzes);
			Resources.Register("acessoriosRT/matRefSkin", RecursosDoJogo.MatRefSkin);
			Resources.Register("pedsAI/Model_M_Salesman", PrefabsPedsAI.Model_M_Salesman);
			// This runs last. It adds the sky paths for each index up to MEPCONTROL's maximums,
			// read as they stand at this call. It also adds the AISkinManager and AITrains paths
			// for each scene entry that holds MEPCONTROL.
			RegisterWorldResources();
		}
	}
}
