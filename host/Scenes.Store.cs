// The host's scene table: the donation store.
using System.Collections.Generic;

namespace Host
{
	public sealed partial class GameHost
	{
		/// <summary>
		/// Yields the one store scene, whose build index comes after the choice scenes and before
		/// the map scenes.
		/// </summary>
		static IEnumerable<SceneEntry> StoreScenes()
		{
			// Fill leaves obrigado as a blank child object, so the wiring gives it a Text
			// component.
			yield return Scene("cenaComprar", s => s.Get<IAPComprar>().obrigado.AddComponent<UnityEngine.UI.Text>(), On("IAPcenaComprar", typeof(IAPComprar)), On("Canvas", typeof(TraduzCenaComprar)));
		}
	}
}
