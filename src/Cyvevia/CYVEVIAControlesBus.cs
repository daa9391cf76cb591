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
		public float intervaloDasSetas;
		public bool temLimitadorDeVelocidade;
		public float speedLimit;
		public float speedkmh;
		public float speedkmhMax;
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

		public void AcertaUltimaPosicao()
		{
		}

		public void AjeitaSteeringHelp(bool ehPraCorrigirMais)
		{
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

		public void CentralizaPosicaoRotacaoCameraMotorista()
		{
		}

		public void ClicouAbrirJanelasAWBK()
		{
		}

		public void ClicouAbrirJanelasAWD()
		{
		}

		public void ClicouAbrirJanelasAWFR()
		{
		}

		public void ClicouAbrirParasolASU()
		{
		}

		public void ClicouAbrirTampoesAEM1()
		{
		}

		public void ClicouArCondicionadoVentilador()
		{
		}

		public void ClicouFarolAlto()
		{
		}

		public void ClicouFarolBaixo()
		{
		}

		public void ClicouFreioDeMao()
		{
		}

		public void ClicouLigaDesligaOnibus()
		{
		}

		public void ClicouLimpadores()
		{
		}

		public void ClicouLuzInterna1()
		{
		}

		public void ClicouLuzInterna2()
		{
		}

		public void ClicouLuzInterna3()
		{
		}

		public void ClicouMarchaD()
		{
		}

		public void ClicouMarchaN()
		{
		}

		public void ClicouMarchaR()
		{
		}

		public void ClicouPiscaAlerta()
		{
		}

		public void ClicouSetaDireita()
		{
		}

		public void ClicouSetaEsquerda()
		{
		}

		public void LoadBancoPosicoes()
		{
		}

		public void ResetBancoPosicoes()
		{
		}

		public void SalvaBancoPosicoes()
		{
		}

		public void SetBancoAjusteFOV(int sentido)
		{
		}

		public void SetBancoCimaBaixo(int sentido)
		{
		}

		public void SetBancoFrenteTras(int sentido)
		{
		}

		public void SetBancoGiroHoriozntal(int sentido)
		{
		}

		public void SetBancoGiroVertical(int sentido)
		{
		}

		public void SetBancoLados(int sentido)
		{
		}
	}
}
