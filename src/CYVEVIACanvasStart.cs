/// <summary>
/// Start menu. Its toggles, presets and buttons write CyveviaPrefs keys that the game scenes it
/// loads read back.
/// </summary>
public class CYVEVIACanvasStart : UnityEngine.MonoBehaviour
{
	public CYVEVIACanvasStart()
	{
	}

	/// <summary>
	/// Toggle handler that keeps local time and night mutually exclusive: switching local time on
	/// clears night, while switching it off leaves night alone. Setting night's isOn can fire that
	/// toggle's own handler, but that handler acts only when its toggle is on, so clearing it ends
	/// the chain.
	/// </summary>
	public void ToggleTempoAlterouHorarioLocal()
	{
		if (jogarTempoLocal.isOn)
		{
			jogarANoite.isOn = false;
		}
	}

	/// <summary>
	/// Copies the toggle into the static MEPCONTROL.mostrarSystemInfo. Start reads that static back
	/// into the toggle, so the choice survives a return to this scene during the same run.
	/// </summary>
	public void ToggleMostrarSystemInfo()
	{
		MEPCONTROL.mostrarSystemInfo = tgSystemInfo.isOn;
	}

	/// <summary>
	/// Mirror of ToggleTempoAlterouHorarioLocal: switching night on clears local time, and
	/// switching it off changes nothing else.
	/// </summary>
	public void ToggleTempoAlterouNoite()
	{
		if (jogarANoite.isOn)
		{
			jogarTempoLocal.isOn = false;
		}
	}

	public void clicouFace()
	{
		UnityEngine.Application.OpenURL("http://www.facebook.com/busgamepage");
	}

	public void clicouYouTube()
	{
		UnityEngine.Application.OpenURL("http://www.youtube.com/busgamechannel");
	}

	/// <summary>
	/// Same saving steps as IniciarJogo, but it loads the mod bus-selection scene directly and
	/// never checks mostrarAvisoDeCompatibilidade.
	/// </summary>
	public void botaoIniciarJogoMods()
	{
		SalvaEstadoBotoesEntrada();
		SalvaConfig();
		UnityEngine.SceneManagement.SceneManager.LoadScene("LOAD1_cenaEscolhaOnibusMod");
	}

	/// <summary>
	/// Navigation buttons like this one load a scene by name without saving first. OnDestroy still
	/// runs SalvaConfig as this menu unloads, so the toggle states are kept.
	/// </summary>
	public void botaoMods()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("cenaMods");
	}

	public void botaoExtras()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("op extras");
	}

	public void botaoExtras2()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("op extras 2");
	}

	public void botaoAjudaTeclado()
	{
		UnityEngine.Application.OpenURL("http://blog.busgame.example/2017/05/atalhos-de-teclado.html");
	}

	public void botaoPatrocinar()
	{
		ProtonConstantes.clicouBotaoColaborar();
	}

	/// <summary>
	/// Reads the three weather toggles from stored ints, where 1 means on and any other value means
	/// off, with 0 as the default. If both night and local time were stored as 1, night wins: the
	/// first check clears local time, so the second finds it off. An exception anywhere is
	/// swallowed, which can leave the toggles only partly updated.
	/// </summary>
	public void CarregaConfig()
	{
		try
		{
			jogarANoite.isOn = CyveviaPrefs.GetInt("jogarANoite", 0) == 1;
			jogarTempoLocal.isOn = CyveviaPrefs.GetInt("jogarTempoLocal", 0) == 1;
			jogarComChuva.isOn = CyveviaPrefs.GetInt("tahChovendo", 0) == 1;
			if (jogarANoite.isOn)
			{
				jogarTempoLocal.isOn = false;
			}
			if (jogarTempoLocal.isOn)
			{
				jogarANoite.isOn = false;
			}
			// tipoAmbiente 0 is the default and is also what the Baixas, Medias, Altas and MotoG1
			// presets write. In that case local time is forced off and its toggle hidden. Only
			// OpcoesUltra writes 1. Nothing here reactivates the toggle, so on 1 it keeps whatever
			// state the scene gave it.
			int tipoAmbiente = CyveviaPrefs.GetInt("tipoAmbiente", 0);
			if (tipoAmbiente == 0)
			{
				jogarTempoLocal.isOn = false;
				jogarTempoLocal.gameObject.SetActive(false);
			}
		}
		catch
		{
		}
	}

	public void clicouSobre()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("cenaAgradecimentos");
	}

	/// <summary>
	/// Before writing, applies the same exclusivity rule as CarregaConfig (night wins), then stores
	/// each toggle as 1 or 0. Callers are both start buttons, IniciarJogoSalvo and OnDestroy.
	/// </summary>
	public void SalvaConfig()
	{
		try
		{
			if (jogarANoite.isOn)
			{
				jogarTempoLocal.isOn = false;
			}
			if (jogarTempoLocal.isOn)
			{
				jogarANoite.isOn = false;
			}
			if (jogarANoite.isOn)
			{
				CyveviaPrefs.SetInt("jogarANoite", 1);
			}
			else
			{
				CyveviaPrefs.SetInt("jogarANoite", 0);
			}
			if (jogarTempoLocal.isOn)
			{
				CyveviaPrefs.SetInt("jogarTempoLocal", 1);
			}
			else
			{
				CyveviaPrefs.SetInt("jogarTempoLocal", 0);
			}
			if (jogarComChuva.isOn)
			{
				CyveviaPrefs.SetInt("tahChovendo", 1);
			}
			else
			{
				CyveviaPrefs.SetInt("tahChovendo", 0);
			}
		}
		catch
		{
		}
		// The frame rate and physics step are set outside the try, so they apply even if the
		// toggle writes fail. With maxFPS 90 (Altas), the target is 90 and fixedDeltaTime is 0.02,
		// which is 50 physics steps per second. With the default 30, fixedDeltaTime is 0.0334,
		// about one step per frame.
		UnityEngine.Application.targetFrameRate = CyveviaPrefs.GetInt("maxFPS", 30);
		if (UnityEngine.Application.targetFrameRate > 30)
		{
			UnityEngine.Time.fixedDeltaTime = 0.02f;
		}
		else
		{
			UnityEngine.Time.fixedDeltaTime = 0.0334f;
		}
		// Persists everything written here and by any preset clicked earlier, since the preset
		// methods never call Save themselves.
		CyveviaPrefs.Save();
	}

	/// <summary>
	/// Flips the options-group flag, shows or hides the group, stores the new state as 1 or 0, and
	/// swaps the background colour to match.
	/// </summary>
	public void MostraEscondeBotoes()
	{
		mostrarBotoesOpcoesEntrada = !mostrarBotoesOpcoesEntrada;
		grupoBotoesUIEntrada.SetActive(mostrarBotoesOpcoesEntrada);
		if (mostrarBotoesOpcoesEntrada)
		{
			CyveviaPrefs.SetInt("mostrarBotoesOpcoesEntrada", 1);
			imgFundoEntrada.color = corImgFundoMenuAberto;
		}
		else
		{
			CyveviaPrefs.SetInt("mostrarBotoesOpcoesEntrada", 0);
			imgFundoEntrada.color = corImgFundoNormal;
		}
	}

	/// <summary>
	/// Preset: sets the Unity quality level by index (2 here, 5 in the other presets) and
	/// overwrites a fixed list of keys. Keys a preset does not list keep their previous values.
	/// Presets change no toggle on screen.
	/// </summary>
	public void OpcoesBaixas()
	{
		UnityEngine.QualitySettings.SetQualityLevel(2);
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra", 0);
		CyveviaPrefs.SetInt("usarDetalhesExtras1", 0);
		CyveviaPrefs.SetInt("tipoAmbiente", 0);
		CyveviaPrefs.SetInt("luzesRealistas", 0);
		CyveviaPrefs.SetInt("tiposPassageirosAUsar", 2);
		CyveviaPrefs.SetInt("distanciaVisivel", 150);
		CyveviaPrefs.SetInt("maxFPS", 30);
		CyveviaPrefs.SetInt("usarSombras", 0);
		CyveviaPrefs.SetInt("usarSombrasDeNoite", 0);
		CyveviaPrefs.SetInt("usarEfeitos", 0);
		CyveviaPrefs.SetInt("usarAO", 0);
		CyveviaPrefs.SetInt("usarAntialiasing", 0);
		CyveviaPrefs.SetInt("usarFog", 0);
		CyveviaPrefs.SetInt("particulasJogador", 0);
		CyveviaPrefs.SetInt("usarReflexos", 0);
		CyveviaPrefs.SetInt("maxCars", 10);
		CyveviaPrefs.SetInt("maxPeds", 10);
		CyveviaPrefs.SetInt("maxBuses", 1);
		CyveviaPrefs.SetInt("porcentagemPassageiros", 15);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados", 20);
		CyveviaPrefs.SetInt("retrovisorEsq", 1);
		CyveviaPrefs.SetInt("retrovisorDir", 0);
		CyveviaPrefs.SetInt("retrovisorMeio", 0);
		CyveviaPrefs.SetInt("otimizarEspelhos", 1);
		CyveviaPrefs.SetInt("otimizarF1", 1);
		CyveviaPrefs.SetInt("onibusEstacionados", 0);
		CyveviaPrefs.SetInt("agua", 0);
		CyveviaPrefs.SetInt("arvores3D", 0);
		CyveviaPrefs.SetInt("tiposCarrosAUsar", 0);
		CyveviaPrefs.SetInt("usarTrensDoMapa", 0);
		CyveviaPrefs.SetInt("usarDistanciaDinamica", 1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes", 1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade", 0);
	}

	/// <summary>
	/// Writes the same keys as OpcoesBaixas, with larger counts and distances and quality level 5.
	/// </summary>
	public void OpcoesMedias()
	{
		UnityEngine.QualitySettings.SetQualityLevel(5);
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra", 0);
		CyveviaPrefs.SetInt("usarDetalhesExtras1", 0);
		CyveviaPrefs.SetInt("tipoAmbiente", 0);
		CyveviaPrefs.SetInt("luzesRealistas", 0);
		CyveviaPrefs.SetInt("tiposPassageirosAUsar", 0);
		CyveviaPrefs.SetInt("distanciaVisivel", 400);
		CyveviaPrefs.SetInt("maxFPS", 30);
		CyveviaPrefs.SetInt("usarSombras", 0);
		CyveviaPrefs.SetInt("usarSombrasDeNoite", 0);
		CyveviaPrefs.SetInt("usarEfeitos", 0);
		CyveviaPrefs.SetInt("usarAO", 0);
		CyveviaPrefs.SetInt("usarAntialiasing", 0);
		CyveviaPrefs.SetInt("usarFog", 0);
		CyveviaPrefs.SetInt("particulasJogador", 1);
		CyveviaPrefs.SetInt("usarReflexos", 0);
		CyveviaPrefs.SetInt("maxCars", 15);
		CyveviaPrefs.SetInt("maxPeds", 10);
		CyveviaPrefs.SetInt("maxBuses", 3);
		CyveviaPrefs.SetInt("porcentagemPassageiros", 25);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados", 60);
		CyveviaPrefs.SetInt("retrovisorEsq", 1);
		CyveviaPrefs.SetInt("retrovisorDir", 1);
		CyveviaPrefs.SetInt("retrovisorMeio", 0);
		CyveviaPrefs.SetInt("otimizarEspelhos", 1);
		CyveviaPrefs.SetInt("otimizarF1", 1);
		CyveviaPrefs.SetInt("onibusEstacionados", 1);
		CyveviaPrefs.SetInt("agua", 1);
		CyveviaPrefs.SetInt("arvores3D", 0);
		CyveviaPrefs.SetInt("tiposCarrosAUsar", 0);
		CyveviaPrefs.SetInt("usarTrensDoMapa", 0);
		CyveviaPrefs.SetInt("usarDistanciaDinamica", 1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes", 1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade", 0);
	}

	/// <summary>
	/// maxFPS 90 here is what makes SalvaConfig choose the 0.02 physics step.
	/// </summary>
	public void OpcoesAltas()
	{
		UnityEngine.QualitySettings.SetQualityLevel(5);
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra", 1);
		CyveviaPrefs.SetInt("usarDetalhesExtras1", 1);
		CyveviaPrefs.SetInt("tipoAmbiente", 0);
		CyveviaPrefs.SetInt("luzesRealistas", 0);
		CyveviaPrefs.SetInt("tiposPassageirosAUsar", 1);
		CyveviaPrefs.SetInt("distanciaVisivel", 999);
		CyveviaPrefs.SetInt("maxFPS", 90);
		CyveviaPrefs.SetInt("usarSombras", 1);
		CyveviaPrefs.SetInt("usarSombrasDeNoite", 0);
		CyveviaPrefs.SetInt("usarAO", 0);
		CyveviaPrefs.SetInt("usarEfeitos", 0);
		CyveviaPrefs.SetInt("agua", 1);
		CyveviaPrefs.SetInt("usarAntialiasing", 1);
		CyveviaPrefs.SetInt("usarFog", 1);
		CyveviaPrefs.SetInt("particulasJogador", 1);
		CyveviaPrefs.SetInt("usarReflexos", 1);
		CyveviaPrefs.SetInt("maxCars", 50);
		CyveviaPrefs.SetInt("maxPeds", 30);
		CyveviaPrefs.SetInt("maxBuses", 5);
		CyveviaPrefs.SetInt("porcentagemPassageiros", 30);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados", 90);
		CyveviaPrefs.SetInt("retrovisorEsq", 1);
		CyveviaPrefs.SetInt("retrovisorDir", 1);
		CyveviaPrefs.SetInt("retrovisorMeio", 1);
		CyveviaPrefs.SetInt("otimizarEspelhos", 1);
		CyveviaPrefs.SetInt("otimizarF1", 0);
		CyveviaPrefs.SetInt("onibusEstacionados", 1);
		CyveviaPrefs.SetInt("arvores3D", 0);
		CyveviaPrefs.SetInt("tiposCarrosAUsar", 0);
		CyveviaPrefs.SetInt("usarTrensDoMapa", 1);
		CyveviaPrefs.SetInt("usarDistanciaDinamica", 1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes", 1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade", 0);
	}

	/// <summary>
	/// Runs OpcoesAltas first and then overrides part of it. Keys not repeated, such as maxFPS 90
	/// and maxBuses 5, keep the Altas values. Its tipoAmbiente 1 is the only preset value that lets
	/// CarregaConfig keep the local-time toggle visible.
	/// </summary>
	public void OpcoesUltra()
	{
		OpcoesAltas();
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra", 1);
		CyveviaPrefs.SetInt("tipoAmbiente", 1);
		CyveviaPrefs.SetInt("luzesRealistas", 1);
		CyveviaPrefs.SetInt("usarSombrasDeNoite", 1);
		CyveviaPrefs.SetInt("maxCars", 100);
		CyveviaPrefs.SetInt("maxPeds", 60);
		CyveviaPrefs.SetInt("usarAO", 0);
		CyveviaPrefs.SetInt("distanciaVisivel", 1200);
		CyveviaPrefs.SetInt("arvores3D", 1);
		CyveviaPrefs.SetInt("usarEfeitos", 2);
		CyveviaPrefs.SetInt("tiposCarrosAUsar", 1);
		CyveviaPrefs.SetInt("usarTrensDoMapa", 1);
		CyveviaPrefs.SetInt("usarDistanciaDinamica", 1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes", 1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade", 1);
	}

	/// <summary>
	/// Awake also applies this preset on first run. It does not write luzesRealistas, arvores3D or
	/// tiposCarrosAUsar, so those keep whatever an earlier preset stored; after OpcoesUltra, for
	/// example, luzesRealistas stays 1.
	/// </summary>
	public void OpcoesMotoG1()
	{
		UnityEngine.QualitySettings.SetQualityLevel(5);
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra", 0);
		CyveviaPrefs.SetInt("usarDetalhesExtras1", 0);
		CyveviaPrefs.SetInt("tipoAmbiente", 0);
		CyveviaPrefs.SetInt("tiposPassageirosAUsar", 1);
		CyveviaPrefs.SetInt("distanciaVisivel", 200);
		CyveviaPrefs.SetInt("maxFPS", 30);
		CyveviaPrefs.SetInt("usarSombras", 0);
		CyveviaPrefs.SetInt("usarSombrasDeNoite", 0);
		CyveviaPrefs.SetInt("usarAO", 0);
		CyveviaPrefs.SetInt("usarEfeitos", 0);
		CyveviaPrefs.SetInt("agua", 1);
		CyveviaPrefs.SetInt("usarAntialiasing", 1);
		CyveviaPrefs.SetInt("usarFog", 0);
		CyveviaPrefs.SetInt("particulasJogador", 1);
		CyveviaPrefs.SetInt("usarReflexos", 1);
		CyveviaPrefs.SetInt("maxCars", 10);
		CyveviaPrefs.SetInt("maxPeds", 10);
		CyveviaPrefs.SetInt("maxBuses", 2);
		CyveviaPrefs.SetInt("porcentagemPassageiros", 30);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados", 50);
		CyveviaPrefs.SetInt("retrovisorEsq", 1);
		CyveviaPrefs.SetInt("retrovisorDir", 1);
		CyveviaPrefs.SetInt("retrovisorMeio", 0);
		CyveviaPrefs.SetInt("otimizarEspelhos", 1);
		CyveviaPrefs.SetInt("otimizarF1", 1);
		CyveviaPrefs.SetInt("onibusEstacionados", 1);
		CyveviaPrefs.SetInt("usarTrensDoMapa", 1);
		CyveviaPrefs.SetInt("usarDistanciaDinamica", 1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes", 1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade", 0);
	}

	/// <summary>
	/// Starts from OpcoesMotoG1 and then lowers it further. For example, distanciaVisivel drops
	/// from 200 to 150 and all three mirrors are switched off.
	/// </summary>
	public void OpcoesMotoG1Leve()
	{
		OpcoesMotoG1();
		CyveviaPrefs.SetInt("tiposPassageirosAUsar", 0);
		CyveviaPrefs.SetInt("distanciaVisivel", 150);
		CyveviaPrefs.SetInt("particulasJogador", 0);
		CyveviaPrefs.SetInt("usarReflexos", 0);
		CyveviaPrefs.SetInt("maxCars", 10);
		CyveviaPrefs.SetInt("maxPeds", 10);
		CyveviaPrefs.SetInt("maxBuses", 2);
		CyveviaPrefs.SetInt("usarAntialiasing", 0);
		CyveviaPrefs.SetInt("porcentagemPassageiros", 25);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados", 25);
		CyveviaPrefs.SetInt("retrovisorEsq", 0);
		CyveviaPrefs.SetInt("retrovisorDir", 0);
		CyveviaPrefs.SetInt("retrovisorMeio", 0);
		CyveviaPrefs.SetInt("otimizarEspelhos", 1);
		CyveviaPrefs.SetInt("otimizarF1", 1);
		CyveviaPrefs.SetInt("onibusEstacionados", 0);
		CyveviaPrefs.SetInt("usarTrensDoMapa", 0);
		CyveviaPrefs.SetInt("usarDistanciaDinamica", 1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes", 1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade", 0);
	}

	/// <summary>
	/// The order matters. SalvaConfig writes the toggles, frame rate and physics step and saves,
	/// all before LoadScene, so the next scene reads the stored values. The compatibility notice
	/// appears while the key is 1 or missing; any other value skips straight to bus selection.
	/// </summary>
	public void IniciarJogo()
	{
		SalvaEstadoBotoesEntrada();
		SalvaConfig();
		if (CyveviaPrefs.GetInt("mostrarAvisoDeCompatibilidade", 1) == 1)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("avisoCompatibilidade", UnityEngine.SceneManagement.LoadSceneMode.Single);
		}
		else
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("LOAD1_cenaEscolhaOnibus", UnityEngine.SceneManagement.LoadSceneMode.Single);
		}
	}

	/// <summary>
	/// Options scenes open with Single mode, replacing this menu, which triggers OnDestroy and its
	/// save.
	/// </summary>
	public void clicouOpcoesSom()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("op som", UnityEngine.SceneManagement.LoadSceneMode.Single);
	}

	public void clicouOpcoesJogo()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("op jogo", UnityEngine.SceneManagement.LoadSceneMode.Single);
	}

	public void clicouOpcoesGraficos()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("op graficos", UnityEngine.SceneManagement.LoadSceneMode.Single);
	}

	/// <summary>
	/// Stores 0 so the options group starts closed the next time Awake runs. The in-memory flag and
	/// the visible group are left as they are.
	/// </summary>
	private void SalvaEstadoBotoesEntrada()
	{
		CyveviaPrefs.SetInt("mostrarBotoesOpcoesEntrada", 0);
	}

	/// <summary>
	/// Clears loadSaveGame before saving, which also re-enables the Continue button the next time
	/// Start runs. Map loading itself is handed to ProtonConstantes.
	/// </summary>
	public void IniciarJogoSalvo()
	{
		CyveviaPrefs.SetInt("loadSaveGame", 0);
		SalvaEstadoBotoesEntrada();
		SalvaConfig();
		ProtonConstantes.CarregaMapaAgora();
	}

	/// <summary>
	/// qtdeRuns is static, so it counts every Awake of this menu during the process. Start uses it
	/// to tell the first showing from later returns.
	/// </summary>
	public void Awake()
	{
		qtdeRuns++;
		UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.SystemSetting;
		// First-run marker: when the file is absent, the code tries to create it and applies
		// OpcoesMotoG1 only if the file now exists. If creation fails, no preset is applied and
		// the next launch tries again.
		string arquivoPrimeiraExecucao = UnityEngine.Application.persistentDataPath + "/firstrun.check";
		if (!System.IO.File.Exists(arquivoPrimeiraExecucao))
		{
			try
			{
				System.IO.File.Create(arquivoPrimeiraExecucao).Dispose();
			}
			catch
			{
			}
			if (System.IO.File.Exists(arquivoPrimeiraExecucao))
			{
				OpcoesMotoG1();
			}
		}
		// Runs after the first-run preset, whose tipoAmbiente 0 makes CarregaConfig hide the
		// local-time toggle.
		CarregaConfig();
		// The four quality preset buttons are hidden on every start. The btMotoG1 and btMotoG1Leve
		// objects are not touched here.
		btBaixo.SetActive(false);
		btMedio.SetActive(false);
		btAlto.SetActive(false);
		btUltra.SetActive(false);
		// The first check that passes picks the label, in this order. If a check throws, the label
		// keeps its text from the scene.
		try
		{
			if (ProtonConstantes.usuarioCompleto())
			{
				txtColaborador.text = "L3";
			}
			else if (ProtonConstantes.usuarioEarlyAccessAndroid())
			{
				txtColaborador.text = "L2";
			}
			else if (ProtonConstantes.usuarioSemAds())
			{
				txtColaborador.text = "L1";
			}
			else
			{
				txtColaborador.text = "L0";
			}
		}
		catch
		{
		}
		// liberarMods defaults to true, which shows the small start button plus the mods button
		// instead of the large start button.
		if (liberarMods)
		{
			btIniciarJogoGrande.SetActive(false);
			btIniciarJogoPequeno.SetActive(true);
			btJogarComMods.SetActive(true);
		}
		else
		{
			btIniciarJogoPequeno.SetActive(false);
			btJogarComMods.SetActive(false);
			btIniciarJogoGrande.SetActive(true);
		}
		// To restore an open group, the flag is set false and MostraEscondeBotoes flips it back to
		// true. That shows the group, applies the open-menu colour and rewrites the key as 1.
		mostrarBotoesOpcoesEntrada = CyveviaPrefs.GetInt("mostrarBotoesOpcoesEntrada", 0) == 1;
		if (mostrarBotoesOpcoesEntrada)
		{
			mostrarBotoesOpcoesEntrada = false;
			MostraEscondeBotoes();
		}
	}

	/// <summary>
	/// Disables Continue when the entrypoint key is absent (read through the "zzz" default) or when
	/// loadSaveGame is 1.
	/// </summary>
	private void Start()
	{
		if (CyveviaPrefs.GetString("entrypoint", "zzz").Equals("zzz"))
		{
			btContinuarJogoBotao.interactable = false;
		}
		if (CyveviaPrefs.GetInt("loadSaveGame", 0) == 1)
		{
			btContinuarJogoBotao.interactable = false;
		}
		// Start runs after Awake, so this suffix is appended to the label Awake chose. The text
		// always says Android, whatever the platform.
		tgSystemInfo.isOn = MEPCONTROL.mostrarSystemInfo;
		txtColaborador.text = txtColaborador.text + " (v" + UnityEngine.Application.version + " - Android  " + UnityEngine.SystemInfo.graphicsDeviceType.ToString() + ")";
		// SaveNow is called only on the second and later visits to this menu in the same process.
		if (qtdeRuns > 1)
		{
			CyveviaPrefs.SaveNow();
		}
	}

	/// <summary>
	/// Does not call SalvaConfig itself; OnDestroy saves as this scene unloads.
	/// </summary>
	public void CarregarSaveGamme()
	{
		SalvaEstadoBotoesEntrada();
		UnityEngine.SceneManagement.SceneManager.LoadScene("cenaSavegames", UnityEngine.SceneManagement.LoadSceneMode.Single);
	}

	private void CarregaPreload()
	{
		// Loads the preload scene additively, and only while no mepRootPreload instance
		// exists, so it is never stacked twice.
		if (mepRootPreload.instancia == null)
		{
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("XXPCPRELOAD", UnityEngine.SceneManagement.LoadSceneMode.Additive);
		}
	}

	public void clicouTelaSenha()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("cenaSenha");
	}

	public void clicouDownloadPC()
	{
		UnityEngine.Application.OpenURL("http://www.busgame.example/help.php");
	}

	/// <summary>
	/// Saves every time this menu is destroyed, including after the start buttons have already
	/// saved, so those paths write twice. It also covers navigation buttons that never save.
	/// </summary>
	private void OnDestroy()
	{
		SalvaConfig();
	}

	/// <summary>
	/// Stores the new language in the static field and the idioma key, then reloads the scene at
	/// build index 0.
	/// </summary>
	private void ChamaEGravaTraducao(string linguagemNova)
	{
		CYVEVIACanvasEntrada_Translate.linguagemDoJogo = linguagemNova;
		CyveviaPrefs.SetString("idioma", CYVEVIACanvasEntrada_Translate.linguagemDoJogo);
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}

	public void TraduzPortugues()
	{
		ChamaEGravaTraducao("pt-BR");
	}

	public void TraduzIngles()
	{
		ChamaEGravaTraducao("en-US");
	}

	/// <summary>
	/// Static, so it survives scene loads. Awake increments it and Start reads it.
	/// </summary>
	public static int qtdeRuns;

	public static bool mostrarSystemInfo;

	public UnityEngine.GameObject grupoBotoesUIEntrada;

	public UnityEngine.UI.Image imgFundoEntrada;

	/// <summary>
	/// Mirrors whether grupoBotoesUIEntrada is shown. Only MostraEscondeBotoes and Awake change it.
	/// </summary>
	private bool mostrarBotoesOpcoesEntrada;

	public bool liberarMods = true;

	public UnityEngine.UI.Toggle tgSystemInfo;

	public UnityEngine.UI.Toggle jogarANoite;

	public UnityEngine.UI.Toggle jogarComChuva;

	public UnityEngine.UI.Toggle jogarTempoLocal;

	public UnityEngine.UI.Text txtColaborador;

	public UnityEngine.GameObject btMotoG1;

	public UnityEngine.GameObject btMotoG1Leve;

	public UnityEngine.GameObject btBaixo;

	public UnityEngine.GameObject btMedio;

	public UnityEngine.GameObject btAlto;

	public UnityEngine.GameObject btUltra;

	public UnityEngine.GameObject btContinuarJogo;

	public UnityEngine.UI.Button btContinuarJogoBotao;

	/// <summary>
	/// Background colour while the options group is closed. corImgFundoMenuAberto is used while it
	/// is open. Both default to white.
	/// </summary>
	public UnityEngine.Color corImgFundoNormal = UnityEngine.Color.white;

	public UnityEngine.Color corImgFundoMenuAberto = UnityEngine.Color.white;

	public UnityEngine.GameObject btJogarComMods;

	public UnityEngine.GameObject btIniciarJogoPequeno;

	public UnityEngine.GameObject btIniciarJogoGrande;
}
