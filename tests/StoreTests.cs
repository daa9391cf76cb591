/*
 * Checks the donation store: the shown prices, an unpaid donation that fails, and a purchase
 * marked as bought through StandardPurchasingModule's test hook. That purchase must raise the
 * collaborator text to L3 after a restart, and also on a second host with a fresh data folder.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class StoreTests
	{
		[Fact]
		public void TheStoreShowsPricesAndAnUnpaidDonationFailsAndLeavesL0()
		{
			var h = new TestHost();
			var tela = h.Run("call CYVEVIACanvasStart.botaoPatrocinar", "screen");
			Assert.Equal("cenaComprar", SceneManager.GetActiveScene().name);
			Assert.Contains("IAPcenaComprar/txtBotao1 [Text] \"US$ 0.99\"", tela);
			Assert.Contains("IAPcenaComprar/obrigado [Text] \"Error (FAIL. Product: colaborar1)\"", h.Run("call IAPComprar.ClicouDoar1", "screen"));
			h.Run("call IAPComprar.ClicouVoltar");
			// The failed donation leaves the level at L0.
			Assert.StartsWith("L0", h.Run("print CYVEVIACanvasStart.txtColaborador.text"));
		}

		[Fact]
		public void ADonationMarkedBoughtByTheTestGivesL3AfterARestartAndIsRestoredOnAFreshDataFolder()
		{
			// The bought mark is static and outlives the test, so the finally block clears its
			// private set by reflection and later tests start unpaid.
			StandardPurchasingModule.MarkBoughtForTest("colaborar1");
			try
			{
				var h = new TestHost();
				Assert.Contains("obrigado [Text] \"Thank you very much!", h.Run("call CYVEVIACanvasStart.botaoPatrocinar", "call IAPComprar.ClicouDoar1", "screen"));
				h.Run("quit");
				h.Restart();
				Assert.StartsWith("L3", h.Run("print CYVEVIACanvasStart.txtColaborador.text"));

				// Another device on the same account: IAP's start restores the level for the next menu.
				var outro = new TestHost();
				Assert.StartsWith("L3", outro.Abre("cenaEntrada", "print CYVEVIACanvasStart.txtColaborador.text"));
			}
			finally
			{
				((HashSet<string>)typeof(StandardPurchasingModule).GetField("boughtForTest", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			}
		}
	}
}
