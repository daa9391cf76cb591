/*
 * Gathers in one component the scene references a modder assigns in the Inspector for a bus:
 * wheels and their colliders, exhaust, mirrors, seat positions, headlight projectors, lamp parents
 * and articulation pieces. It has no methods, and every member is a public field grouped under
 * Inspector headers. Fields with no suffix, with T1 and with T2 match the headers' sections 1, 2
 * and 3 of the vehicle.
 */
using UnityEngine;

/// <summary>Inclui todos os Transforms e GOs essenciais para o MODDER configurar aqui só</summary>
public class SetupModsCyveviaBus : MonoBehaviour {
    #region Declaração das variaveis

    #region Categoria das Rodas
    public Transform rootWheelColliders;
    public Transform rootWheelMeshes;
    public AudioSource AudSourceOffRoad;

    [Header("RODAS VISUAIS")]
    public Transform parentLeftWheel1;
    public Transform parentLeftWheel2;
    public Transform parentLeftWheel3;
    public Transform parentLeftWheel4;
    public Transform parentLeftWheel5;
    public Transform parentLeftWheel6;

    public Transform parentRightWheel1;
    public Transform parentRightWheel2;
    public Transform parentRightWheel3;
    public Transform parentRightWheel4;
    public Transform parentRightWheel5;
    public Transform parentRightWheel6;

    [Header("WHEEL COLLIDERS DO VPP")]
    public VPWheelCollider clLeftWheel1;
    public VPWheelCollider clLeftWheel2;
    public VPWheelCollider clLeftWheel3;
    public VPWheelCollider clLeftWheel4;
    public VPWheelCollider clLeftWheel5;
    public VPWheelCollider clLeftWheel6;

    public VPWheelCollider clRightWheel1;
    public VPWheelCollider clRightWheel2;
    public VPWheelCollider clRightWheel3;
    public VPWheelCollider clRightWheel4;
    public VPWheelCollider clRightWheel5;
    public VPWheelCollider clRightWheel6;
    #endregion

    [Header("ESCAPAMENTO")]
    public Transform smokeParticles;

    [Header("CENTRO DA MASSA E ACKERMAN")]
    public Transform CoM;
    public Transform CoMT1;
    public Transform CoMT2;

    public Transform Ackerman;
    public Transform AckermanT1;
    public Transform AckermanT2;

    [Header("ESPELHOS")]
    public Transform camLeftMirror;
    public Transform camRightMirror;
    public Transform camMiddleMirror;

    [Header("POSICOES")]
    public Transform posDriverHead;
    public Transform posPassengerCam;
    public Transform posDriverHumanoid;
    public Transform posTicketTakerHumanoid;

    [Header("PROJETOR DO FAROL")]
    public Transform posProjectorFarolBaixo;
    public Transform posProjectorFarolAlto;

    [Header("OBJETOS DE LUZES ATIVAR GERAIS PRO BUS TODO")]
    public Transform parentLuzUnicaMobile;
    public Transform parentLuzInterna1;
    public Transform parentLuzInterna2;
    public Transform parentLuzInterna3;
    public Transform parentLuzParadaSolicitadaPainel;
    public Transform parentPiscaAlerta;

    [Header("OBJETOS DE LUZES ATIVAR VAGAO 1")]
    public Transform parentFarolAlto;
    public Transform parentFarolBaixo;
    public Transform parentSetaDireita;
    public Transform parentSetaEsquerda;
    public Transform parentRe;
    public Transform parentFreio;

    [Header("OBJETOS DE LUZES ATIVAR VAGAO 2")]
    public Transform parentFarolAltoT1;
    public Transform parentFarolBaixoT1;
    public Transform parentSetaDireitaT1;
    public Transform parentSetaEsquerdaT1;
    public Transform parentReT1;
    public Transform parentFreioT1;

    [Header("OBJETOS DE LUZES ATIVAR VAGAO 3")]
    public Transform parentFarolAltoT2;
    public Transform parentFarolBaixoT2;
    public Transform parentSetaDireitaT2;
    public Transform parentSetaEsquerdaT2;
    public Transform parentReT2;
    public Transform parentFreioT2;

    [Header("LUZES INTERNAS TIPO LIGHT MESMO")]
    public Light luzInterna1;
    public Light luzInterna2;
    public Light luzInterna3;
    public Light luzInternaUnicaMobile;


    [Header("ROOT PARA PARENTAIAR")]
    public Transform rootT1Tech;
    public Transform rootT1Meshes;
    public Transform rootT2Tech;
    public Transform rootT2Meshes;

    [Header("JOINTS DOS ARTICULADOS")]
    public ConfigurableJoint jointT1;
    public ConfigurableJoint jointT2;

    #endregion
}
