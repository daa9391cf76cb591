/*
 * Builds in code, rather than loading, the objects the mod loader asks for: bus skeletons, a demo
 * audio object, a flat lit quad and a plain material. Each bus builder calls BaseBus with its axle
 * counts for the front, second and third sections. BaseBus adds the bus components, creates empty
 * named children with Filho and stores them in SetupModsCyveviaBus fields, either directly or by
 * field name through Poe. Rear sections get their own body, hinged to the section in front of
 * them.
 */
using Cyvevia;
using UnityEngine;
using VehiclePhysics;

/// <summary>
/// The prefabs of the Resources folder that the mod loader uses: the bus templates (one builder
/// per template, named after its path), the demo audio, the flat light quad and the mirror material.
/// </summary>
public static class RecursosDoJogo
{
	public static GameObject BaseBusMod4x2() { return BaseBus("baseBusMod4x2", 2, 0, 0); }
	public static GameObject BaseBusMod4x2forwarddrive() { return BaseBus("baseBusMod4x2forwarddrive", 2, 0, 0); }
	public static GameObject BaseBusMod4x4() { return BaseBus("baseBusMod4x4", 2, 0, 0); }
	public static GameObject BaseBusMod6x2() { return BaseBus("baseBusMod6x2", 3, 0, 0); }
	public static GameObject BaseBusMod6x2semdirecional() { return BaseBus("baseBusMod6x2semdirecional", 3, 0, 0); }
	public static GameObject BaseBusMod8x2() { return BaseBus("baseBusMod8x2", 4, 0, 0); }
	public static GameObject BaseBusMod8x2semdirecional() { return BaseBus("baseBusMod8x2semdirecional", 4, 0, 0); }
	public static GameObject BaseBusModArticPuller() { return BaseBus("baseBusModArticPuller", 2, 1, 0); }
	public static GameObject BaseBusModArticPusher() { return BaseBus("baseBusModArticPusher", 2, 1, 0); }
	public static GameObject BaseBusModArticUDA() { return BaseBus("baseBusModArticUDA", 2, 2, 0); }
	/// <summary>
	/// The three numbers are axle counts per section: (2, 1, 1) gives wheels 1 and 2 on the front
	/// section, wheel 3 on T1 and wheel 4 on T2.
	/// </summary>
	public static GameObject BaseBusModBiartic() { return BaseBus("baseBusModBiartic", 2, 1, 1); }
	public static GameObject BaseBusModCarreta4x2_2eixost1() { return BaseBus("baseBusModCarreta4x2_2eixost1", 2, 2, 0); }
	public static GameObject BaseBusModCarreta4x2_3eixost1() { return BaseBus("baseBusModCarreta4x2_3eixost1", 2, 3, 0); }
	public static GameObject BaseBusModCarreta6x2_2eixost1() { return BaseBus("baseBusModCarreta6x2_2eixost1", 3, 2, 0); }
	public static GameObject BaseBusModCarreta6x2_3eixost1() { return BaseBus("baseBusModCarreta6x2_3eixost1", 3, 3, 0); }
	public static GameObject BaseBusModCarreta6x4_2eixost1() { return BaseBus("baseBusModCarreta6x4_2eixost1", 3, 2, 0); }
	public static GameObject BaseBusModCarreta6x4_3eixost1() { return BaseBus("baseBusModCarreta6x4_3eixost1", 3, 3, 0); }

	public static GameObject AudioDemo()
	{
		return new GameObject("audioDemo", typeof(AudioSource), typeof(audioDemo));
	}

	public static GameObject QuadLuzes()
	{
		var quad = new GameObject("QuadLuzes", typeof(MeshFilter), typeof(MeshRenderer));
		// A 1 by 1 square in the XY plane, centred on the origin; the UVs put each texture corner
		// on the matching vertex, and the two triangles share the diagonal from vertex 0 to vertex
		// 3.
		quad.GetComponent<MeshFilter>().sharedMesh = new Mesh { name = "Quad", vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) }, uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) }, triangles = new[] { 0, 3, 1, 3, 0, 2 } };
		quad.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Self-Illumin/Diffuse")) { name = "matQuadLuzes" };
		return quad;
	}

	public static Material MatRefSkin()
	{
		return new Material(Shader.Find("Standard")) { name = "matRefSkin" };
	}

	// Axles of the front section, then of the second (T1) and third (T2) sections; wheels are numbered across them from the front.
	static GameObject BaseBus(string nome, int eixos, int eixosT1, int eixosT2)
	{
		var bus = new GameObject(nome, typeof(Rigidbody), typeof(BoxCollider), typeof(VPVehicleController), typeof(SetupModsCyveviaBus), typeof(CYVEVIAControlesBus),
			typeof(CYVEVIACtrlPortasPeds), typeof(VPStandardInputCyvevia), typeof(TrocaItinerario), typeof(carregaModScript));
		// Layer 8 matches the mask set below, where 1 << 8 is 256, a mask holding only layer 8.
		// The tags set here and on posDriverHumanoid must be defined in the project, since Unity
		// throws for an unknown tag.
		bus.layer = 8;
		bus.tag = "Player";
		Transform raiz = bus.transform;
		var s = bus.GetComponent<SetupModsCyveviaBus>();
		var c = bus.GetComponent<CYVEVIAControlesBus>();
		c.corpoRigido = bus.GetComponent<Rigidbody>();
		c.meshRootPrasCamadas = Filho(raiz, "meshRoot").gameObject;
		c.layerMaskLuzesDoBusao = 1 << 8;
		c.maxGrausGiroVolante = 540f;
		c.posicaoCamBotoesPainel = new Transform[0];
		c.posCatraca = Filho(raiz, "posCatraca");
		s.smokeParticles = Filho(raiz, "smokeParticles");
		// The exhaust smoke is a child of smokeParticles, so smokeParticles must be assigned
		// before this line.
		c.fumacaEscapamento = Filho(s.smokeParticles, "fumacaEscapamento");
		c.animarFumacaEscapamento = true;

		Transform camPos = Filho(raiz, "CamPos");
		s.posDriverHead = Filho(camPos, "CabecaMotorista");
		Filho(s.posDriverHead, "Motorista");
		Filho(camPos, "Tras");
		s.posPassengerCam = Filho(raiz, "posPassengerCam");
		s.posDriverHumanoid = Filho(raiz, "posDriverHumanoid");
		s.posDriverHumanoid.gameObject.tag = "Motorista";
		s.posTicketTakerHumanoid = Filho(raiz, "posTicketTakerHumanoid");
		s.camLeftMirror = Filho(raiz, "camLeftMirror");
		s.camRightMirror = Filho(raiz, "camRightMirror");
		s.camMiddleMirror = Filho(raiz, "camMiddleMirror");
		s.CoM = Filho(raiz, "CoM");
		s.Ackerman = Filho(raiz, "Ackerman");
		s.posProjectorFarolBaixo = Filho(raiz, "posProjectorFarolBaixo");
		s.posProjectorFarolAlto = Filho(raiz, "posProjectorFarolAlto");
		s.parentLuzUnicaMobile = Filho(raiz, "parentLuzUnicaMobile");
		// Each interior light is added to its own parent object, so the Light and its parent field
		// are on the same GameObject.
		s.luzInternaUnicaMobile = s.parentLuzUnicaMobile.gameObject.AddComponent<Light>();
		s.parentLuzInterna1 = Filho(raiz, "parentLuzInterna1");
		s.luzInterna1 = s.parentLuzInterna1.gameObject.AddComponent<Light>();
		s.parentLuzInterna2 = Filho(raiz, "parentLuzInterna2");
		s.luzInterna2 = s.parentLuzInterna2.gameObject.AddComponent<Light>();
		s.parentLuzInterna3 = Filho(raiz, "parentLuzInterna3");
		s.luzInterna3 = s.parentLuzInterna3.gameObject.AddComponent<Light>();
		s.parentLuzParadaSolicitadaPainel = Filho(raiz, "parentLuzParadaSolicitadaPainel");
		s.parentPiscaAlerta = Filho(raiz, "parentPiscaAlerta");
		s.rootWheelColliders = Filho(raiz, "WheelColliders");
		s.rootWheelMeshes = Filho(raiz, "WheelMeshes");
		s.AudSourceOffRoad = Filho(raiz, "AudSourceOffRoad").gameObject.AddComponent<AudioSource>();
		Luzes(s, "", raiz);

		// Indexes 0, 1 and 2 stand for the front, T1 and T2 sections. An absent section stays
		// null, and the wheel loop never reads it because that section's axle count is 0.
		Transform[] tech = { s.rootWheelColliders, null, null }, meshes = { s.rootWheelMeshes, null, null };
		if (eixosT1 > 0)
		{
			// T1 is hinged to the front body, and T2 below is hinged to T1's body, so a template
			// with T2 axles needs T1 axles too. Both sections sit under the root, next to their
			// mesh roots.
			s.rootT1Tech = Secao(raiz, "T1Tech", bus.GetComponent<Rigidbody>(), out s.jointT1);
			s.rootT1Meshes = Filho(raiz, "T1Meshes");
			s.CoMT1 = Filho(s.rootT1Tech, "CoMT1");
			s.AckermanT1 = Filho(s.rootT1Tech, "AckermanT1");
			Luzes(s, "T1", s.rootT1Meshes);
			tech[1] = s.rootT1Tech;
			meshes[1] = s.rootT1Meshes;
		}
		if (eixosT2 > 0)
		{
			s.rootT2Tech = Secao(raiz, "T2Tech", s.rootT1Tech.GetComponent<Rigidbody>(), out s.jointT2);
			s.rootT2Meshes = Filho(raiz, "T2Meshes");
			s.CoMT2 = Filho(s.rootT2Tech, "CoMT2");
			s.AckermanT2 = Filho(s.rootT2Tech, "AckermanT2");
			Luzes(s, "T2", s.rootT2Meshes);
			tech[2] = s.rootT2Tech;
			meshes[2] = s.rootT2Meshes;
		}

		int[] eixosDaSecao = { eixos, eixosT1, eixosT2 };
		int roda = 0;
		// Wheel numbers run on across sections. For (3, 3, 0), the front gives wheels 1 to 3 and
		// T1 gives wheels 4 to 6. These fill parentLeftWheel1 to parentRightWheel6 from the mesh
		// roots and clLeftWheel1 to clRightWheel6 from the collider roots.
		for (int secao = 0; secao < 3; secao++)
		{
			for (int e = 0; e < eixosDaSecao[secao]; e++)
			{
				roda++;
				foreach (string lado in new[] { "Left", "Right" })
				{
					Poe(s, "parent" + lado + "Wheel" + roda, Filho(meshes[secao], "parent" + lado + "Wheel" + roda));
					Poe(s, "cl" + lado + "Wheel" + roda, Filho(tech[secao], "cl" + lado + "Wheel" + roda).gameObject.AddComponent<VPWheelCollider>());
				}
			}
		}
		return bus;
	}

	// A rear section: its own body, hinged to the section in front of it.
	static Transform Secao(Transform raiz, string nome, Rigidbody daFrente, out ConfigurableJoint junta)
	{
		// The section is a child of the root, not of the section in front; only the joint ties
		// them. The Rigidbody is added before the joint, which needs one on its object.
		Transform t = Filho(raiz, nome);
		t.gameObject.AddComponent<Rigidbody>();
		t.gameObject.AddComponent<BoxCollider>();
		junta = t.gameObject.AddComponent<ConfigurableJoint>();
		junta.connectedBody = daFrente;
		return t;
	}

	// The parents of the flat light quads of one section (suffix "", "T1" or "T2").
	static void Luzes(SetupModsCyveviaBus s, string sufixo, Transform pai)
	{
		// Field names are the light kind plus the suffix, such as parentFreioT1, one per kind for
		// each section.
		foreach (string luz in new[] { "FarolAlto", "FarolBaixo", "SetaDireita", "SetaEsquerda", "Re", "Freio" })
		{
			Poe(s, "parent" + luz + sufixo, Filho(pai, "parent" + luz + sufixo));
		}
	}

	static void Poe(SetupModsCyveviaBus s, string campo, object valor)
	{
		// GetField finds public fields only. A name that SetupModsCyveviaBus lacks gives null and
		// then a NullReferenceException, and a value of the wrong type makes SetValue throw.
		typeof(SetupModsCyveviaBus).GetField(campo).SetValue(s, valor);
	}

	static Transform Filho(Transform pai, string nome)
	{
		// SetParent with false keeps the new object's zero local position and rotation, so every
		// child starts at its parent's origin.
		var go = new GameObject(nome);
		go.transform.SetParent(pai, false);
		return go.transform;
	}
}
