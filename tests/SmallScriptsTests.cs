/*
 * Exercises small game scripts, each on objects the test builds by hand with no scene content.
 * Each test starts a fresh TestHost, adds GameObjects and components, advances time with "frames"
 * or input commands, and asserts on transforms, components, audio and static fields. Several
 * objects are kept inactive while their fields are filled and then activated, so the scripts'
 * start-up code sees those fields already set.
 */
using Clu;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class SmallScriptsTests
	{
		/// <summary>
		/// Compares positions within 1e-3, because transforms after rotation and physics carry
		/// float error.
		/// </summary>
		static bool Perto(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-3f; }

		[Fact]
		public void RuntimeClusteringMakesTwoCombinedClustersOfSixCubesACombineAgainKeepsThemAndUnclusterPutsThemBack()
		{
			var h = new TestHost();
			var predios = new GameObject("Predios");
			// Two groups of three cubes, 2 apart within a group and 46 apart between groups, so a
			// clusterRadius of 5 must give exactly two clusters.
			foreach (var x in new[] { 0f, 2f, 4f, 50f, 52f, 54f })
			{
				var cubo = GameObject.CreatePrimitive(PrimitiveType.Cube);
				// The cube mesh is cut to a single vertex at its origin, so a combined mesh has
				// one vertex per cube, and its x values show each cube's offset.
				cubo.GetComponent<MeshFilter>().sharedMesh.vertices = new[] { Vector3.zero };
				cubo.transform.position = new Vector3(x, 0, 0);
				cubo.transform.SetParent(predios.transform);
			}
			var m = predios.AddComponent<ClusteringManager>();
			m.clusterRadius = 5;
			m.runtimeClustering = true;
			h.Run("frames 1");
			var clusters = predios.transform.Find("clusters");
			Assert.Equal(2, clusters.childCount);
			Assert.Equal(3, clusters.GetChild(1).childCount);
			// The second cluster holds the cubes at 50, 52 and 54. Its combined vertices at -2, 0
			// and 2 match those positions measured from 52, the middle cube.
			Assert.Equal(new[] { -2f, 0f, 2f }, System.Array.ConvertAll(clusters.GetChild(1).GetComponent<MeshCombiner>().CombinedMesh.vertices, v => v.x));
			// The source cubes' renderers are turned off once their cluster is combined.
			Assert.False(clusters.GetChild(1).GetChild(0).GetComponent<Renderer>().enabled);
			var combinador = clusters.GetChild(1).GetComponent<MeshCombiner>();
			// Combining an already combined cluster again must not add vertices: it still has 3.
			combinador.Combine();
			Assert.Equal(3, combinador.CombinedMesh.vertices.Length);

			// Uncluster puts all six cubes back directly under Predios, removes the Clustering
			// component and turns every renderer back on.
			m.Uncluster();
			Assert.Equal(6, predios.transform.childCount);
			Assert.Null(predios.GetComponent<Clustering>());
			Assert.All(predios.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));
		}

		[Fact]
		public void TrailerTakesItsMassAndCentreAndItsWheelMeshFollowsTheColliderPose()
		{
			var h = new TestHost();
			var carreta = new GameObject("Carreta");
			var t = carreta.AddComponent<Trailer>();
			t.CentroDaGravidade = new GameObject("CG").transform;
			t.CentroDaGravidade.SetParent(carreta.transform);
			// The centre-of-gravity child sits at local (0, -0.4, 1.5), and the Rigidbody's
			// centerOfMass checked below must equal it.
			t.CentroDaGravidade.localPosition = new Vector3(0, -0.4f, 1.5f);
			var roda = new GameObject("Roda").AddComponent<WheelCollider>();
			roda.transform.SetParent(carreta.transform);
			// The wheel collider sits 1.2 to the right and 3 back, with its centre 0.2 down.
			roda.transform.localPosition = new Vector3(1.2f, 0, -3);
			roda.center = new Vector3(0, -0.2f, 0);
			t.RodasCOLISOR = new[] { roda };
			t.RodasMesh = new[] { new GameObject("RodaMesh").transform };
			// A 90 degree yaw maps local right to world -z and local forward to world +x. So local
			// (1.2, -0.2, -3) plus (10, 0, 0) gives (7, -0.2, -1.2), the wheel mesh position
			// asserted below.
			carreta.transform.SetPositionAndRotation(new Vector3(10, 0, 0), Quaternion.Euler(0, 90, 0));
			h.Run("frames 2");
			// The test adds no Rigidbody, so the one read here, with mass 3000, comes with
			// Trailer.
			Assert.Equal(3000f, carreta.GetComponent<Rigidbody>().mass);
			Assert.True(Perto(new Vector3(0, -0.4f, 1.5f), carreta.GetComponent<Rigidbody>().centerOfMass));
			Assert.True(Perto(new Vector3(7, -0.2f, -1.2f), t.RodasMesh[0].position));
			Assert.True(Perto(carreta.transform.forward, t.RodasMesh[0].forward));
		}

		[Fact]
		public void BellowsScrapeRisesOnGroundCappedBySpeedFadesOffItAndWithoutItsSoundRemovesItself()
		{
			var h = new TestHost();
			// A default cube at the origin is the ground; its top at y = 0.5 lies just under the
			// bellows at 0.6.
			GameObject.CreatePrimitive(PrimitiveType.Cube);
			var bus = new GameObject("Bus").AddComponent<Cyvevia.CYVEVIAControlesBus>();
			// The bus speed of 10 km/h caps the scrape volume, and 0.5 is the level reached at
			// that speed.
			bus.speedkmh = 10;
			var sanfona = new GameObject("Sanfona");
			// Kept inactive until its AudioSource and bus are assigned, so the script's
			// enable-time code sees both.
			sanfona.SetActive(false);
			sanfona.transform.position = new Vector3(0, 0.6f, 0);
			var som = sanfona.AddComponent<AudioSource>();
			som.volume = 0;
			var t = sanfona.AddComponent<triggerSanfona>();
			t.ASsomSanfonaRaspando = som;
			t.scriptCyveviaCtrlBus = bus;
			sanfona.SetActive(true);
			h.Run("frames 30");
			Assert.Equal(0.5f, som.volume, 3);
			// At y = 2 the bellows is off the ground and the volume fades to about 0.2 in 30
			// frames; 30 frames later the source is disabled.
			sanfona.transform.position = new Vector3(0, 2, 0);
			h.Run("frames 30");
			Assert.Equal(0.2f, som.volume, 1);
			Assert.True(som.enabled);
			h.Run("frames 30");
			Assert.False(som.enabled);

			// With no AudioSource assigned the component destroys itself within one frame, and
			// Unity's overloaded == then reports it as null.
			var semSom = new GameObject("SanfonaSemSom").AddComponent<triggerSanfona>();
			h.Run("frames 1");
			Assert.True(semSom == null);
		}

		[Fact]
		public void CoefficientsTypedIntoTheAeroCanvasSlowAndPressTheCarAtSpeed()
		{
			var h = new TestHost();
			var carro = new GameObject("Carro");
			var rb = carro.AddComponent<Rigidbody>();
			rb.mass = 1500;
			// The body moves at 25 m/s forward with a mass of 1500 kg, so the typed coefficients
			// show as a small loss of forward speed and a downward velocity.
			rb.velocity = new Vector3(0, 0, 25);
			carro.AddComponent<CyveviaVPAeroSurface>().rb = rb;
			var canvas = new GameObject("CanvasAero").AddComponent<MepCanvasAeroSurface>();
			canvas.inputDragCoefficient = new GameObject("drag").AddComponent<InputField>();
			canvas.inputDownForceCoefficient = new GameObject("down").AddComponent<InputField>();
			h.Run("set MepCanvasAeroSurface.inputDragCoefficient 1", "set MepCanvasAeroSurface.inputDownForceCoefficient 2", "call MepCanvasAeroSurface.aplicarInputCoeficientes");
			// The velocity is set again right before the frames, so the 30 frames start from 25
			// m/s.
			rb.velocity = new Vector3(0, 0, 25);
			h.Run("frames 30");
			Assert.InRange(rb.velocity.z, 24.5f, 24.7f);
			// A downward y velocity in this narrow band is the effect checked for the downforce
			// coefficient of 2.
			Assert.InRange(rb.velocity.y, -0.9f, -0.75f);
			// A decimal comma is read as a point; an empty field keeps its coefficient.
			h.Run("set MepCanvasAeroSurface.inputDragCoefficient 0,5", "set MepCanvasAeroSurface.inputDownForceCoefficient", "call MepCanvasAeroSurface.aplicarInputCoeficientes");
			Assert.Equal((0.5f, 2f), (carro.GetComponent<CyveviaVPAeroSurface>().dragCoefficient, carro.GetComponent<CyveviaVPAeroSurface>().downforceCoefficient));
		}

		[Fact]
		public void TheLowPassHelperTracksItsInputFrameByFrame()
		{
			var h = new TestHost();
			float valor = 0f;
			// Starting from 0 with a factor of 3 towards 10, 300 steps must end within 0.01 of 10.
			for (int i = 0; i < 300; i++) valor = CyveviaUtils.LowPassFloat(10f, valor, 3f);
			Assert.Equal(10f, valor, 2);
		}

		[Fact]
		public void AsyncLoadFillsTheRingAndLoadsKeepingDontDestroyRootsAndTheExitSceneQuits()
		{
			var h = new TestHost();
			// Two roots are kept by two different scripts, DontDestroy and DoNotDestroy, and both
			// must survive the scene change.
			new GameObject("Fica").AddComponent<DontDestroy>();
			new GameObject("Fica2").AddComponent<DoNotDestroy>();
			var loading = new GameObject("Loading");
			// Inactive until the ring image is assigned, so the loader starts with circularSilder
			// already set.
			loading.SetActive(false);
			var anel = loading.AddComponent<Image>();
			loading.AddComponent<carregaCenaAsync>().circularSilder = anel;
			loading.SetActive(true);
			h.Run("frames 5");
			// Five frames are enough for the load to finish, leaving the ring full at 1.
			Assert.Equal("cena3 mep predios novos", SceneManager.GetActiveScene().name);
			Assert.Equal(1f, anel.fillAmount);
			Assert.NotNull(GameObject.Find("Fica"));
			Assert.NotNull(GameObject.Find("Fica2"));

			// cenasaida asks the host to quit within one frame, which EngineHost.quitRequested
			// records.
			new GameObject("Saida").AddComponent<cenasaida>();
			h.Run("frames 1");
			Assert.True(EngineHost.quitRequested);
		}

		[Fact]
		public void LowSpeedZoneSilencesComplaintsWhileThePlayerIsInsideAndFlagScriptsSetTheirValuesOnAwake()
		{
			var h = new TestHost();
			var zona = new GameObject("Zona").AddComponent<BoxCollider>();
			zona.isTrigger = true;
			zona.size = new Vector3(10, 10, 10);
			zona.gameObject.AddComponent<NaoReclamaDaVelocidadeBaixa>();
			// The bus collider at the origin is inside the 10 m trigger box, so after a frame the
			// static flag is off.
			var bus = new GameObject("Bus") { tag = "Player" };
			bus.AddComponent<BoxCollider>();
			Cyvevia.CYVEVIAControlesBus.podeReclamarVelocidadeBaixa = true;
			h.Run("frames 1");
			Assert.False(Cyvevia.CYVEVIAControlesBus.podeReclamarVelocidadeBaixa);
			// At z = 20 the bus is outside the box, which ends at z = 5, and the flag goes back
			// on.
			bus.transform.position = new Vector3(0, 0, 20);
			h.Run("frames 1");
			Assert.True(Cyvevia.CYVEVIAControlesBus.podeReclamarVelocidadeBaixa);

			// bateu is set true first, so creating the component on an active object, which runs
			// its Awake at once, is seen to reset it.
			DesafioChecaColisao.bateu = true;
			new GameObject("Desafio").AddComponent<DesafioChecaColisao>();
			Assert.False(DesafioChecaColisao.bateu);
			var rodas = new GameObject("Rodas");
			// Kept inactive so the wheel list is assigned before Awake runs on activation.
			rodas.SetActive(false);
			var roda = rodas.AddComponent<VPWheelCollider>();
			rodas.AddComponent<CyveviaVPPInvertWheelRotation>().wheelColliders = new[] { roda };
			rodas.SetActive(true);
			Assert.True(roda.invertedRotation);
		}

		[Fact]
		public void BothMouseLooksClampThePitchBeforeTheyApplyIt()
		{
			var h = new TestHost();
			var simples = new GameObject("Simples").AddComponent<SimpleSmoothMouseLook>();
			var combinado = new GameObject("Combinado").AddComponent<CombinedMouseLookAndCameraMove>();
			// Both scripts get the same smoothing, so the two results come from the same input
			// under the same settings.
			simples.smoothing = combinado.smoothing = Vector2.one;
			// A mouse Y of 100 would pitch far past vertical, yet both cameras end up looking
			// straight up, so the pitch is clamped to 90 degrees before it is applied.
			h.Run("axis Mouse Y 100");
			Assert.True(Perto(simples.transform.forward, Vector3.up));
			Assert.True(Perto(combinado.transform.forward, Vector3.up));
		}
	}
}
