// The host's resources for the map world: the sky materials by index and, for each map scene, its
// AI skin manager and AI trains (built by RecursosDoMapa in src/).
using System.Linq;
using UnityEngine;

namespace Host
{
	public sealed partial class GameHost
	{
		static void RegisterWorldResources()
		{
			foreach (var (pasta, max) in new[] { ("imgsSkyBoxDia", MEPCONTROL.maxIndexCeu), ("imgsSkyBoxNoite", MEPCONTROL.maxIndexCeuNoite), ("imgsSkyBoxDiaChuva", MEPCONTROL.maxIndexCeuChuva) })
				for (int i = 0; i <= max; i++)
				{
					string caminho = pasta + "/" + i;
					Resources.Register(caminho, () => RecursosDoMapa.Ceu(caminho));
				}
			foreach (var mapa in scenes.Where(s => s.objects.Any(o => o.Value.Contains(typeof(MEPCONTROL)))).Select(s => s.name))
			{
				Resources.Register("objsMapas/" + mapa + "/AISkinManager", RecursosDoMapa.AISkinManager);
				Resources.Register("objsMapas/" + mapa + "/AITrains", RecursosDoMapa.AITrains);
			}
		}
	}
}
