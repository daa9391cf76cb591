using UnityEngine;

namespace Cyvevia
{
	/// <summary>
	/// The player bus controller: lights, sounds, gauges, steering wheel, seat and dashboard buttons.
	/// </summary>
	public class CYVEVIAControlesBus : MonoBehaviour
	{
		public static bool podeReclamarVelocidadeBaixa = true;

		public CyveviaMobileControls scriptMobileControls;
		public bool ehMod;
		public bool ehCambioManual;
		public GameObject meshRootPrasCamadas;
		public Rigidbody corpoRigido;
		public LayerMask layerMaskLuzesDoBusao;

		public AudioSource ASsomBuzina;
		public AudioSource ASsomPortaAberta;
		public AudioSource ASsomLigandoEletrica;
		public AudioSource ASsomDesligandoEletrica;
		public AudioSource ASsomLigandoMotor;
		public AudioSource ASsomDesligandoMotor;
		public AudioSource ASsomDeRe;
		public AudioSource ASsomLigaBotaoGenerico;
		public AudioSource ASsomDesligaBotaoGenerico;
		public AudioSource ASsomLigaBotaoDeMarcha;
		public AudioSource ASsomFreioDeMaoLigando;
		public AudioSource ASsomFreioDeMaoDesLigando;
		public AudioSource ASsomBeepGenerico;
		public AudioSource ASsomCatraca;
		public AudioSource ASsomValidador;
		public AudioSource ASsomBotoesFaroisESetas;
		public AudioSource ASsomDasSetas;
		public AudioSource ASsomBotaoSetas;
		public AudioSource ASsomPorta1Abre;
		public AudioSource ASsomPorta1Fecha;
		public AudioSource ASsomPorta2Abre;
		public AudioSource ASsomPorta2Fecha;
		public AudioSource ASsomPorta3Abre;
		public AudioSource ASsomPorta3Fecha;
		public AudioSource ASsomPortaEsq1Abre;
		public AudioSource ASsomPortaEsq1Fecha;
		public AudioSource ASsomPortaEsq2Abre;
		public AudioSource ASsomPortaEsq2Fecha;
		public AudioSource ASsomPortaEsq3Abre;
		public AudioSource ASsomPortaEsq3Fecha;
		public AudioSource ASsomCampainha;
		public AudioSource ASsomFreioPisada;
		public AudioSource ASsomFreioRaspando;
		public AudioSource ASsomBarulhosCarroceria2;
		public AudioSource ASsomPassageirosConversando;
		public AudioSource ASsomArCondicionado1;
		public AudioSource ASsomArCondicionado2;
		public float somPortaAbertaVolume;
		public bool temSomBarulhosCarroceria2;
		public bool temArCondicionado;
		public bool usarMultiSomFreoPisada;
		public AudioClip[] multiSomFreioPisada;
		public CyveviaSomMotorManager scriptRES;
		public bool useRealisticSoundScript;

		public Texture2D imgPainelAceso;
		public Texture2D imgFundoPainelAceso;
		public Texture2D imgPonteirosAcesos;
		public Texture2D texLanternasExtAcesas;
		public Texture2D imgInteriorAceso;
		public Texture2D imgParadaSolicitadaAcesa;
		public Texture2D texLampadasAcesa;

		public Material MApntVelocidade;
		public Material MApntRPM;
		public Material MAtexPainelAceso;
		public Material MAtexPaiSetas;
		public Material MAtexPaiSetasD;
		public Material MAtexPaiSetasE;
		public Material MAtexPaiBateria;
		public Material MAtexPaiFreioMaoLuz;
		public Material MAtexPaiFarolBaixo;
		public Material MAtexPaiFarolAlto;
		public Material MAtexPaiParadaSolicitada;
		public Material MAtexPaiFreio;
		public Material MAtexLanternasAcesas;
		public Material MAtexLanternasAcesasT1;
		public Material MAtexObjetosAcesosBusaoLigado;
		public Material MAtexObjetosAcesosBusaoLigadoT1;
		public Material MAtexObjLuzFarolAlto;
		public Material MAtexObjLuzFarolAltoT1;
		public Material MAtexObjLuzFarolBaixo;
		public Material MAtexObjLuzFarolBaixoT1;
		public Material MAtexObjSetasD;
		public Material MAtexObjSetasDT1;
		public Material MAtexObjSetasE;
		public Material MAtexObjSetasET1;
		public Material MAtexObjSetasRe;
		public Material MAtexObjSetasReT1;
		public Material MAtexObjSetasFreio;
		public Material MAtexObjSetasFreioT1;
		public Material MAtexObjSetasFreio2;
		public Material MAtexObjSetasFreio2T1;
		public Material MAtexObjLuzInterna1;
		public Material MAtexObjLuzInterna2;
		public Material MAtexObjLuzInterna3;
		public Material MAtexObjParadaSolicitada;
		public Material MAtexObjParadaSolicitadaT1;

		public bool usarPNSPD;
		public Transform PNSPDtransformPonteiroVelocidade;
		public float PNSPDmaxAnguloPonteiro;
		public bool usarPNRPM;
		public Transform PNRPMtransformPonteiroRPM;
		public float PNRPMmaxAnguloPonteiro;
		public float PNRPMmaxRPM;

		public GameObject pecaVolante;
		public Transform transformVolante;
		public float maxGrausGiroVolante;
		public Transform fumacaEscapamento;
		public bool animarFumacaEscapamento;
		public Transform posCatraca;
		public Transform posCobrador;
		public bool temCobrador;
		public float intervaloDasSetas = 0.8f;
		public bool temLimitadorDeVelocidade;
		public float speedLimit;
		public float speedkmh;
		public float speedkmhMax = 120f;
		public float minSpeedToComplain;
		public float maxSpeedToComplain;
		public int qtdePortasDireitas;
		public int qtdePortasEsquerdas;
		public Transform[] posicaoCamBotoesPainel;

		public bool freioDeMaoAtivado;
		public int busMarchaManual;
		public bool tahParado;
		public float distPercorrida;
		public float distPercorridaTotal;
		public int qtdeCatracadosSessao;
		public int qtdeCatracadosEsteBusTotal;
		public int qtdeCatracadosGeral;

		VehiclePhysics.VPVehicleController vp;
		SetupModsCyveviaBus setup;
		bool eletricaLigada, motorLigado, setaDireita, setaEsquerda, piscaAlerta, setasAcesas, farolBaixo, farolAlto;
		bool luzInterna1, luzInterna2, luzInterna3, limpadoresLigados, janelasAWBK, janelasAWD, janelasAWFR, parasolASU, tampoesAEM1;
		int marchaAutomatica = 1, nivelArCondicionado;
		float contadorSetas, ajudaDirecao;
		Vector3 ultimaPosicao;

		void Start()
		{
			vp = GetComponent<VehiclePhysics.VPVehicleController>();
			setup = GetComponent<SetupModsCyveviaBus>();
			distPercorridaTotal = CyveviaPrefs.GetFloat("distPercorridaTotal", 0f);
			AcertaUltimaPosicao();
			LoadBancoPosicoes();
		}

		// The player's input (CyveviaMobileControls) goes to the vehicle; speed, distance, needles, wheel, blinkers and lights follow.
		void Update()
		{
			float volante = CyveviaMobileControls.inputVolante;
			if (vp != null)
			{
				vp.engineOn = motorLigado;
				vp.throttleInput = CyveviaMobileControls.inputAcelerador;
				vp.brakeInput = CyveviaMobileControls.inputFreio;
				vp.clutchInput = CyveviaMobileControls.inputEmbreagem;
				vp.handbrakeInput = freioDeMaoAtivado ? 1f : 0f;
				// The steering help narrows the lock as speed grows, up to ajudaDirecao of it at 80 km/h.
				vp.steerInput = volante * (1f - ajudaDirecao * Mathf.Clamp01(speedkmh / 80f));
				if (ehCambioManual)
				{
					busMarchaManual = vp.gear;
				}
				else
				{
					vp.gearInput = marchaAutomatica;
				}
			}

			if (corpoRigido != null)
			{
				speedkmh = corpoRigido.velocity.magnitude * 3.6f;
			}
			tahParado = speedkmh < 1f;
			AlimentaSomDoMotor();
			float passo = Vector3.Distance(transform.position, ultimaPosicao);
			ultimaPosicao = transform.position;
			if (passo > 0f)
			{
				distPercorrida += passo;
				distPercorridaTotal += passo;
				CyveviaPrefs.SetFloat("distPercorridaTotal", distPercorridaTotal);
			}

			if (usarPNSPD && PNSPDtransformPonteiroVelocidade != null && speedkmhMax > 0f)
			{
				PNSPDtransformPonteiroVelocidade.localEulerAngles = new Vector3(0f, 0f, Mathf.Clamp01(speedkmh / speedkmhMax) * PNSPDmaxAnguloPonteiro);
			}
			if (usarPNRPM && PNRPMtransformPonteiroRPM != null && vp != null && PNRPMmaxRPM > 0f)
			{
				PNRPMtransformPonteiroRPM.localEulerAngles = new Vector3(0f, 0f, Mathf.Clamp01(vp.rpm / PNRPMmaxRPM) * PNRPMmaxAnguloPonteiro);
			}
			if (transformVolante != null)
			{
				transformVolante.localEulerAngles = new Vector3(0f, 0f, volante * maxGrausGiroVolante / 2f);
			}

			// Each blinker flip, every intervaloDasSetas seconds, ticks the relay.
			if (eletricaLigada && (setaDireita || setaEsquerda || piscaAlerta))
			{
				contadorSetas += Time.deltaTime;
				if (contadorSetas >= intervaloDasSetas)
				{
					contadorSetas = 0f;
					setasAcesas = !setasAcesas;
					Toca(ASsomDasSetas);
				}
			}
			else
			{
				// The first flash comes at once when a blinker is turned on.
				setasAcesas = false;
				contadorSetas = intervaloDasSetas;
			}

			bool re = eletricaLigada && vp != null && vp.gear < 0;
			if (ASsomDeRe != null && re != ASsomDeRe.isPlaying)
			{
				TocaOuPara(ASsomDeRe, re);
			}
			AtualizaLuzes(re, eletricaLigada && CyveviaMobileControls.inputFreio > 0f);
		}

		float speedkmhAnterior;

		// The engine sound layers read the engine's state from their manager: rpm over its limit, speed over the top speed, pedal, gear, engine on, slowing down.
		void AlimentaSomDoMotor()
		{
			if (useRealisticSoundScript && scriptRES != null && vp != null)
			{
				scriptRES.rpmRatio = vp.rpm / scriptRES.maxRPMLimit;
				scriptRES.speedRatio = speedkmhMax > 0f ? Mathf.Clamp01(speedkmh / speedkmhMax) : 0f;
				scriptRES.gasPedalValue = scriptRES.gasPedalValueToSet = vp.throttleInput;
				scriptRES.gasPedalPressing = vp.throttleInput > 0f;
				scriptRES.engineCurrentGear = vp.gear;
				scriptRES.isEngineOn = motorLigado;
				scriptRES.tahPerdendoVelocidade = speedkmh < speedkmhAnterior;
			}
			speedkmhAnterior = speedkmh;
		}

		// Every light needs the electric system: the light parents of each section, the interior lights, and the lit (emissive) materials.
		void AtualizaLuzes(bool re, bool freio)
		{
			bool e = eletricaLigada, dir = e && setasAcesas && (setaDireita || piscaAlerta), esq = e && setasAcesas && (setaEsquerda || piscaAlerta);
			if (setup != null)
			{
				Liga(dir, setup.parentSetaDireita, setup.parentSetaDireitaT1, setup.parentSetaDireitaT2);
				Liga(esq, setup.parentSetaEsquerda, setup.parentSetaEsquerdaT1, setup.parentSetaEsquerdaT2);
				Liga(e && setasAcesas && piscaAlerta, setup.parentPiscaAlerta);
				Liga(e && farolBaixo, setup.parentFarolBaixo, setup.parentFarolBaixoT1, setup.parentFarolBaixoT2, setup.posProjectorFarolBaixo);
				Liga(e && farolAlto, setup.parentFarolAlto, setup.parentFarolAltoT1, setup.parentFarolAltoT2, setup.posProjectorFarolAlto);
				Liga(re, setup.parentRe, setup.parentReT1, setup.parentReT2);
				Liga(freio, setup.parentFreio, setup.parentFreioT1, setup.parentFreioT2);
				LigaLuz(setup.luzInterna1, e && luzInterna1);
				LigaLuz(setup.luzInterna2, e && luzInterna2);
				LigaLuz(setup.luzInterna3, e && luzInterna3);
				LigaLuz(setup.luzInternaUnicaMobile, e && (luzInterna1 || luzInterna2 || luzInterna3));
			}
			Acende(imgFundoPainelAceso, e, MAtexPainelAceso);
			Acende(imgPonteirosAcesos, e, MApntVelocidade, MApntRPM);
			Acende(imgPainelAceso, dir || esq, MAtexPaiSetas);
			Acende(imgPainelAceso, dir, MAtexPaiSetasD);
			Acende(imgPainelAceso, esq, MAtexPaiSetasE);
			Acende(imgPainelAceso, e && !motorLigado, MAtexPaiBateria);
			Acende(imgPainelAceso, e && freioDeMaoAtivado, MAtexPaiFreioMaoLuz);
			Acende(imgPainelAceso, e && farolBaixo, MAtexPaiFarolBaixo);
			Acende(imgPainelAceso, e && farolAlto, MAtexPaiFarolAlto);
			Acende(imgPainelAceso, freio, MAtexPaiFreio);
			Acende(imgInteriorAceso, e, MAtexObjetosAcesosBusaoLigado, MAtexObjetosAcesosBusaoLigadoT1);
			Acende(texLanternasExtAcesas, e && (farolBaixo || farolAlto), MAtexLanternasAcesas, MAtexLanternasAcesasT1);
			Acende(texLanternasExtAcesas, e && farolBaixo, MAtexObjLuzFarolBaixo, MAtexObjLuzFarolBaixoT1);
			Acende(texLanternasExtAcesas, e && farolAlto, MAtexObjLuzFarolAlto, MAtexObjLuzFarolAltoT1);
			Acende(texLanternasExtAcesas, dir, MAtexObjSetasD, MAtexObjSetasDT1);
			Acende(texLanternasExtAcesas, esq, MAtexObjSetasE, MAtexObjSetasET1);
			Acende(texLanternasExtAcesas, re, MAtexObjSetasRe, MAtexObjSetasReT1);
			Acende(texLanternasExtAcesas, freio, MAtexObjSetasFreio, MAtexObjSetasFreioT1, MAtexObjSetasFreio2, MAtexObjSetasFreio2T1);
			Acende(texLampadasAcesa, e && luzInterna1, MAtexObjLuzInterna1);
			Acende(texLampadasAcesa, e && luzInterna2, MAtexObjLuzInterna2);
			Acende(texLampadasAcesa, e && luzInterna3, MAtexObjLuzInterna3);
		}

		static void Liga(bool ligado, params Transform[] partes)
		{
			foreach (Transform t in partes)
			{
				if (t != null && t.gameObject.activeSelf != ligado)
				{
					t.gameObject.SetActive(ligado);
				}
			}
		}

		// A light the mod has no section for was switched off by the loader and stays off.
		static void LigaLuz(Light luz, bool ligada)
		{
			if (luz != null && luz.gameObject.activeSelf)
			{
				luz.enabled = ligada;
			}
		}

		static void Acende(Texture2D texturaAcesa, bool aceso, params Material[] materiais)
		{
			foreach (Material m in materiais)
			{
				if (m != null)
				{
					m.SetTexture("_EmissionMap", texturaAcesa);
					m.SetColor("_EmissionColor", aceso ? Color.white : Color.black);
				}
			}
		}

		static void Toca(AudioSource som)
		{
			if (som != null)
			{
				som.Play();
			}
		}

		// A teleport of the bus does not count as distance driven.
		public void AcertaUltimaPosicao()
		{
			ultimaPosicao = transform.position;
		}

		// Touch and keyboard controls get more help (half the lock taken off at speed) than a wheel (a quarter).
		public void AjeitaSteeringHelp(bool ehPraCorrigirMais)
		{
			ajudaDirecao = ehPraCorrigirMais ? 0.5f : 0.25f;
		}

		// Every body of the bus, its rear sections and the driver's head included, freezes or moves again.
		public void SetRigidBodiesAsKinematic(bool kinematic)
		{
			foreach (Rigidbody rb in GetComponentsInChildren<Rigidbody>(true))
			{
				rb.isKinematic = kinematic;
			}
		}

		public void TocaBuzina(bool tocando)
		{
			if (ASsomBuzina != null && tocando != ASsomBuzina.isPlaying)
			{
				TocaOuPara(ASsomBuzina, tocando);
			}
		}

		// The ticket taker, a seated ped spawned at posCobrador by spawnMotorista, when the player chose one.
		public void InstanciaCobrador()
		{
			if (MEPCONTROL.usarCobrador && posCobrador != null)
			{
				posCobrador.gameObject.AddComponent<spawnMotorista>();
			}
		}

		public void MostraEscondeVolante(bool mostrar)
		{
			if (pecaVolante != null)
			{
				pecaVolante.SetActive(mostrar);
			}
		}

		// The driver's eye goes back to the seat's place, looking as the seat was set.
		public void CentralizaPosicaoRotacaoCameraMotorista()
		{
			AplicaBanco();
		}

		// The animated windows, sun visor and roof hatches of the built-in buses; a mod bus has no such parts
		// (its format gives them no pivot), so for it the buttons only switch their state, with the button sound.
		public void ClicouAbrirJanelasAWBK()
		{
			Alterna(ref janelasAWBK);
		}

		public void ClicouAbrirJanelasAWD()
		{
			Alterna(ref janelasAWD);
		}

		public void ClicouAbrirJanelasAWFR()
		{
			Alterna(ref janelasAWFR);
		}

		public void ClicouAbrirParasolASU()
		{
			Alterna(ref parasolASU);
		}

		public void ClicouAbrirTampoesAEM1()
		{
			Alterna(ref tampoesAEM1);
		}

		void Alterna(ref bool estado)
		{
			estado = !estado;
			Toca(estado ? ASsomLigaBotaoGenerico : ASsomDesligaBotaoGenerico);
		}

		// The fan steps off, slow, fast, off, each step with its air conditioning sound.
		public void ClicouArCondicionadoVentilador()
		{
			if (!temArCondicionado)
			{
				return;
			}
			nivelArCondicionado = (nivelArCondicionado + 1) % 3;
			Toca(nivelArCondicionado > 0 ? ASsomLigaBotaoGenerico : ASsomDesligaBotaoGenerico);
			TocaOuPara(ASsomArCondicionado1, nivelArCondicionado == 1);
			TocaOuPara(ASsomArCondicionado2, nivelArCondicionado == 2);
		}

		static void TocaOuPara(AudioSource som, bool tocar)
		{
			if (som != null)
			{
				if (tocar)
				{
					som.Play();
				}
				else
				{
					som.Stop();
				}
			}
		}

		public void ClicouFarolAlto()
		{
			farolAlto = !farolAlto;
			Toca(ASsomBotoesFaroisESetas);
		}

		public void ClicouFarolBaixo()
		{
			farolBaixo = !farolBaixo;
			Toca(ASsomBotoesFaroisESetas);
		}

		public void ClicouFreioDeMao()
		{
			freioDeMaoAtivado = !freioDeMaoAtivado;
			Toca(freioDeMaoAtivado ? ASsomFreioDeMaoLigando : ASsomFreioDeMaoDesLigando);
		}

		// Off: the electric system comes on, then the engine. On: the engine stops, then the electric system.
		public void ClicouLigaDesligaOnibus()
		{
			if (!motorLigado)
			{
				eletricaLigada = true;
				Toca(ASsomLigandoEletrica);
				motorLigado = true;
				Toca(ASsomLigandoMotor);
			}
			else
			{
				motorLigado = false;
				Toca(ASsomDesligandoMotor);
				eletricaLigada = false;
				Toca(ASsomDesligandoEletrica);
			}
			try
			{
				scriptMobileControls.botaoLigaMotor.SetActive(!motorLigado);
				scriptMobileControls.botaoDesligaMotor.SetActive(motorLigado);
			}
			catch { }
		}

		public void ClicouLimpadores()
		{
			Alterna(ref limpadoresLigados);
		}

		public void ClicouLuzInterna1()
		{
			Alterna(ref luzInterna1);
		}

		public void ClicouLuzInterna2()
		{
			Alterna(ref luzInterna2);
		}

		public void ClicouLuzInterna3()
		{
			Alterna(ref luzInterna3);
		}

		// The automatic box: 1 drive, 0 neutral, -1 reverse; it starts in drive.
		public void ClicouMarchaD()
		{
			marchaAutomatica = 1;
			Toca(ASsomLigaBotaoDeMarcha);
		}

		public void ClicouMarchaN()
		{
			marchaAutomatica = 0;
			Toca(ASsomLigaBotaoDeMarcha);
		}

		public void ClicouMarchaR()
		{
			marchaAutomatica = -1;
			Toca(ASsomLigaBotaoDeMarcha);
		}

		public void ClicouPiscaAlerta()
		{
			piscaAlerta = !piscaAlerta;
			Toca(ASsomBotaoSetas);
		}

		// A blinker turned on turns the other one off.
		public void ClicouSetaDireita()
		{
			setaDireita = !setaDireita;
			setaEsquerda = false;
			Toca(ASsomBotaoSetas);
		}

		public void ClicouSetaEsquerda()
		{
			setaEsquerda = !setaEsquerda;
			setaDireita = false;
			Toca(ASsomBotaoSetas);
		}

		// The seat moves the driver's eye (CamPos/CabecaMotorista/Motorista, where the driver camera sits) in steps
		// from where the mod put it, and sets the driver camera's field of view; saved per bus (by its name).
		Vector3 bancoPosicao, bancoGiro;

		void AplicaBanco()
		{
			Transform olho = transform.Find("CamPos/CabecaMotorista/Motorista");
			if (olho != null)
			{
				olho.localPosition = bancoPosicao;
				olho.localEulerAngles = bancoGiro;
			}
			if (MouseOrbitCSHARP.MEP_SelCamera == MouseOrbitCSHARP.TipoCamera.camInterna && Camera.main != null)
			{
				Camera.main.fieldOfView = MEPCONTROL.tempFOVinterior;
			}
		}

		string ChaveBanco(string valor)
		{
			return "banco_" + name + "_" + valor;
		}

		public void LoadBancoPosicoes()
		{
			bancoPosicao = new Vector3(CyveviaPrefs.GetFloat(ChaveBanco("x"), 0f), CyveviaPrefs.GetFloat(ChaveBanco("y"), 0f), CyveviaPrefs.GetFloat(ChaveBanco("z"), 0f));
			bancoGiro = new Vector3(CyveviaPrefs.GetFloat(ChaveBanco("giroV"), 0f), CyveviaPrefs.GetFloat(ChaveBanco("giroH"), 0f), 0f);
			MEPCONTROL.tempFOVinterior = CyveviaPrefs.GetFloat(ChaveBanco("fov"), MEPCONTROL.defaultFOVinterior);
			AplicaBanco();
		}

		// Back to the mod's own place and the default field of view; the saved seat stays until saved over.
		public void ResetBancoPosicoes()
		{
			bancoPosicao = Vector3.zero;
			bancoGiro = Vector3.zero;
			MEPCONTROL.tempFOVinterior = MEPCONTROL.defaultFOVinterior;
			AplicaBanco();
		}

		public void SalvaBancoPosicoes()
		{
			CyveviaPrefs.SetFloat(ChaveBanco("x"), bancoPosicao.x);
			CyveviaPrefs.SetFloat(ChaveBanco("y"), bancoPosicao.y);
			CyveviaPrefs.SetFloat(ChaveBanco("z"), bancoPosicao.z);
			CyveviaPrefs.SetFloat(ChaveBanco("giroV"), bancoGiro.x);
			CyveviaPrefs.SetFloat(ChaveBanco("giroH"), bancoGiro.y);
			CyveviaPrefs.SetFloat(ChaveBanco("fov"), MEPCONTROL.tempFOVinterior);
			CyveviaPrefs.SaveNow();
		}

		// Each press: 1 cm, 1 degree, or 1 degree of field of view, in the button's direction (1 or -1).
		public void SetBancoAjusteFOV(int sentido)
		{
			MEPCONTROL.tempFOVinterior += sentido;
			AplicaBanco();
		}

		public void SetBancoCimaBaixo(int sentido)
		{
			bancoPosicao.y += sentido * 0.01f;
			AplicaBanco();
		}

		public void SetBancoFrenteTras(int sentido)
		{
			bancoPosicao.z += sentido * 0.01f;
			AplicaBanco();
		}

		public void SetBancoGiroHoriozntal(int sentido)
		{
			bancoGiro.y += sentido;
			AplicaBanco();
		}

		public void SetBancoGiroVertical(int sentido)
		{
			bancoGiro.x += sentido;
			AplicaBanco();
		}

		public void SetBancoLados(int sentido)
		{
			bancoPosicao.x += sentido * 0.01f;
			AplicaBanco();
		}
	}
}
