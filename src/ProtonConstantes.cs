/// <summary>
/// Game-wide actions and the donor levels. The levels are kept in the prefs and written only by
/// the store's purchase flow (IAP; the setters are internal to the game): L1 plays without ads, L2 has
/// early access, L3 is complete.
/// </summary>
public static class ProtonConstantes
{
	/// <summary>Opens the loading scene, whose carregaMapa loads the map named by pref mapa.</summary>
	public static void CarregaMapaAgora()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("LOAD5_cenaCarregaMapa");
	}

	public static void clicouBotaoColaborar()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("cenaComprar");
	}

	public static bool usuarioCompleto() { return CyveviaPrefs.GetInt("usuarioCompleto", 0) == 1; }

	public static bool usuarioEarlyAccessAndroid() { return CyveviaPrefs.GetInt("usuarioEarlyAccessAndroid", 0) == 1; }

	public static bool usuarioSemAds() { return CyveviaPrefs.GetInt("usuarioSemAds", 0) == 1; }

	internal static void SalvaUsuarioCompleto(bool valor) { SalvaNivel("usuarioCompleto", valor); }

	internal static void SalvaUsuarioEarlyAccessAndroid(bool valor) { SalvaNivel("usuarioEarlyAccessAndroid", valor); }

	internal static void SalvaUsuarioSemAds(bool valor) { SalvaNivel("usuarioSemAds", valor); }

	static void SalvaNivel(string chave, bool valor)
	{
		CyveviaPrefs.SetInt(chave, valor ? 1 : 0);
		CyveviaPrefs.SaveNow();
	}

	/// <summary>The locked buses and articulated mods are for L2 and L3 donors.</summary>
	public static bool podeUsarOnibusBloqueados() { return usuarioEarlyAccessAndroid() || usuarioCompleto(); }

	/// <summary>A built-in bus that the lite build does not offer (it offers pbc and t14) comes first for donors.</summary>
	public static bool ehOnibusDeAcessoAntecipado()
	{
		string bus = CyveviaPrefs.GetString("bus", "pbc");
		return !bus.Equals("pbc") && !bus.Equals("t14");
	}
}
