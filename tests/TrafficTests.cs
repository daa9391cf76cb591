/*
 * Builds small traffic layouts in registered scenes and checks AI cars, the traffic counters, an
 * AI bus skin and pedestrians. Mapa registers a scene whose loader creates the main camera at (10,
 * 5, 20) and then runs the test's own setup, and opens that scene with Abre. Rota lays waypoints
 * 10 m apart along z under a parent that then gets the chaining component. Carro builds an
 * AIBus-tagged car with a 2 x 1.5 x 4 box, a Rigidbody, an AudioSource and a ray origin, aimed at
 * a waypoint. Setup lambdas fill outer variables that the assertions read afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Map content comes from engine scenes, which are not written: each test loads a small layout of its own.
	public class TrafficTests
	{
		static TestHost Mapa(string nome, Action montar)
		{
			var h = new TestHost();
			// MEPCONTROL.transformCamera is set before montar builds the layout.
			EngineHost.RegisterScene(nome, 90, () =>
			{
				MEPCONTROL.transformCamera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" }.transform;
				MEPCONTROL.transformCamera.position = new Vector3(10, 5, 20);
				montar();
			});
			h.Abre(nome);
			return h;
		}

		static Transform[] Rota<T>(string nome, int pontos, Vector3 inicio, Type montador) where T : Component
		{
			var rota = new GameObject(nome);
			var wps = new Transform[pontos];
			// Waypoint i sits at inicio plus 10 * i on z, so five points from the origin end at z
			// = 40.
			for (int i = 0; i < pontos; i++)
			{
				wps[i] = new GameObject(nome + i, typeof(T)).transform;
				wps[i].SetParent(rota.transform);
				wps[i].position = inicio + new Vector3(0, 0, 10 * i);
			}
			// The chaining component is added only after every waypoint child exists.
			rota.AddComponent(montador);
			return wps;
		}

		static NovoAI_SegueWaypoint Carro(Transform waypoint, Vector3 pos)
		{
			var carro = new GameObject("CarroAI", typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource)) { tag = "AIBus" };
			carro.GetComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
			carro.transform.position = pos;
			var raios = new GameObject("raios").transform;
			raios.SetParent(carro.transform, false);
			// The ray origin sits 2.5 m ahead of centre, just past the front of the 4 m long box.
			raios.localPosition = new Vector3(0, 0, 2.5f);
			var ai = carro.AddComponent<NovoAI_SegueWaypoint>();
			ai.posicaoDosRaycast = raios;
			// An empty wheel array, so the car has no wheel transforms.
			ai.Wheels = new Transform[0];
			ai.waypoint = waypoint;
			return ai;
		}

		[Fact]
		public void ACarFollowsItsChainToTheLastWaypointAndIsRemoved()
		{
			Transform[] wps = null, trilhos = null;
			NovoAI_SegueWaypoint carro = null;
			var h = Mapa("trafego-rota", () =>
			{
				CyveviaPrefs.SetInt("maxCars", 15);
				// maxCars is stored as 15, but the controller ends up with this map's limit of 12.
				new GameObject("Trafego", typeof(MEPAI_Traffic_System_Controller), typeof(LimitarTrafegoNesseMapa)).GetComponent<LimitarTrafegoNesseMapa>().limitAICars = 12;
				wps = Rota<WaiPointCYVEVIA>("WP", 5, Vector3.zero, typeof(AutoNextWaypoints));
				trilhos = Rota<WaiPointTrem>("Trilho", 3, new Vector3(50, 0, 0), typeof(AutoNextWaypointsTrem));
				carro = Carro(wps[0], Vector3.zero);
			});
			// Chaining links each point to the next and marks the last one final; the rails chain
			// the same way.
			Assert.Equal(wps[4], wps[3].GetComponent<WaiPointCYVEVIA>().nextWayPoint);
			Assert.True(wps[4].GetComponent<WaiPointCYVEVIA>().ehFinal);
			Assert.Equal(trilhos[2], trilhos[1].GetComponent<WaiPointTrem>().nextWayPoint);
			Assert.Equal(12, MEPAI_Traffic_System_Controller.maxCars);
			// The single car built counts as one.
			Assert.Equal(1, MEPAI_Traffic_System_Controller.currentCars);

			h.Run("frames 90");
			// After 90 frames the car is past z = 20 and still active. 60 frames later it has
			// reached the last waypoint at z = 40, been deactivated and been taken off the count.
			Assert.True(carro.transform.position.z > 20f);
			Assert.True(carro.gameObject.activeSelf);
			h.Run("frames 60");
			Assert.False(carro.gameObject.activeSelf);
			Assert.Equal(0, MEPAI_Traffic_System_Controller.currentCars);
			// Calling MatarTodosCarros with no cars left keeps the count at 0.
			MEPAI_Traffic_System_Controller.MatarTodosCarros();
			Assert.Equal(0, MEPAI_Traffic_System_Controller.currentCars);
		}

		[Fact]
		public void ACarStopsShortOfThePlayerAndGoesOnWhenItIsGone()
		{
			GameObject jogador = null;
			NovoAI_SegueWaypoint carro = null;
			var h = Mapa("trafego-jogador", () =>
			{
				new GameObject("Trafego", typeof(MEPAI_Traffic_System_Controller));
				carro = Carro(Rota<WaiPointCYVEVIA>("WP", 5, Vector3.zero, typeof(AutoNextWaypoints))[0], Vector3.zero);
				jogador = new GameObject("Jogador", typeof(BoxCollider)) { tag = "Player" };
				jogador.GetComponent<BoxCollider>().size = new Vector3(4, 3, 1);
				// The player's box at z = 25, 1 deep, stands on the route with its near face at z
				// = 24.5.
				jogador.transform.position = new Vector3(0, 0, 25);
			});
			h.Run("frames 150");
			float parado = carro.transform.position.z;
			Assert.True(carro.mustStop);
			Assert.Equal(0f, carro.currentSpeed);
			// The car stops between z = 12 and 21, short of the player's near face.
			Assert.InRange(parado, 12f, 21f);

			h.Run("frames 30");
			// Once stopped, the car does not move at all over 30 more frames.
			Assert.Equal(parado, carro.transform.position.z);
			// Deactivating the player clears the way, and the car moves on by more than 2 m.
			jogador.SetActive(false);
			h.Run("frames 30");
			Assert.True(carro.transform.position.z > parado + 2f);
		}

		[Fact]
		public void ACarWithNoWaypointOrFarFromThePlayerGoesAndACrashSpreadsToTheCarItTouches()
		{
			NovoAI_SegueWaypoint semRota = null, longe = null, batido = null, atingido = null;
			var h = Mapa("trafego-batida", () =>
			{
				new GameObject("Trafego", typeof(MEPAI_Traffic_System_Controller));
				var wps = Rota<WaiPointCYVEVIA>("WP", 2, new Vector3(0, 0, 200), typeof(AutoNextWaypoints));
				// A car with no waypoint and one placed 600 m out must both be deactivated on load
				// without raising any exception.
				semRota = Carro(null, new Vector3(20, 0, 0));
				longe = Carro(wps[0], new Vector3(0, 0, 600));
				batido = Carro(wps[0], new Vector3(-20, 0, 0));
				atingido = Carro(wps[0], new Vector3(-40, 0, 0));
				// The hit car's box is a trigger, and below it is moved 1 m to the left of the
				// crashed car.
				atingido.GetComponent<BoxCollider>().isTrigger = true;
			});
			Assert.False(semRota.gameObject.activeSelf);
			Assert.False(longe.gameObject.activeSelf);
			Assert.Equal(0, EngineHost.exceptionCount);

			// The crashed car passes the crash on to the one it touches, which then is not taken away as overlapping.
			batido.MakeTheCollision();
			atingido.transform.position = batido.transform.position + Vector3.left;
			h.Run("frames 3");
			Assert.True(atingido.crashAlreadyConfigured);
			Assert.False(atingido.GetComponent<Rigidbody>().isKinematic);
			Assert.True(atingido.gameObject.activeSelf);
			// Neither crash car is removed, so the count stays at 2.
			Assert.Equal(2, MEPAI_Traffic_System_Controller.currentCars);
		}

		[Fact]
		public void AnAIBusTakesAPictureFromTheMapsSkinsFolder()
		{
			var h = new TestHost();
			// Pictures live under skinsAI/Aricanduva/<group>/pbc in the data folder; group 0 gets
			// one 6 by 3 PNG.
			var pasta = Path.Combine(h.data, "skinsAI/Aricanduva/0/pbc");
			Directory.CreateDirectory(pasta);
			File.WriteAllBytes(Path.Combine(pasta, "a.png"), new Texture2D(6, 3).EncodeToPNG());
			Renderer carroceria = null;
			EngineHost.RegisterScene("trafego-skin", 90, () =>
			{
				// Two skin groups; the first has an empty skinsPBC array, so its picture must come
				// from the folder.
				new GameObject("AISkinManager").AddComponent<MepSkinManager>().grupoDeSkins = new[] { new MepSkinManager.skinsDoBusao { skinsPBC = new Texture[0] }, new MepSkinManager.skinsDoBusao() };
				var bus = new GameObject("OnibusAI");
				carroceria = new GameObject("carroceria", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
				carroceria.transform.SetParent(bus.transform);
				carroceria.sharedMaterial = new Material((Shader)null);
				bus.AddComponent<TrocaSkin_AI>().pecasPraMudarSkin = new[] { carroceria };
				bus.AddComponent<MEPAI_Bus>();
			});
			h.Abre("trafego-skin");
			// The body ends up with the 6 pixel wide picture from the folder, and the folder for
			// group 1 is created even though it stays empty.
			Assert.Equal(6, carroceria.material.mainTexture.width);
			Assert.True(Directory.Exists(Path.Combine(h.data, "skinsAI/Aricanduva/1/pbc")));
		}

		[Fact]
		public void PedestriansWalkAndADriverSitsDown()
		{
			Transform[] wps = null;
			GameObject ped = null, navmesh = null, banco = null;
			var h = Mapa("trafego-peds", () =>
			{
				// Pedestrian waypoints start at (20, 0, 20), 10 m apart, and the walker starts at
				// (20, 0, 0) aimed at the first one.
				wps = Rota<WaiPointPeds>("WPP", 3, new Vector3(20, 0, 20), typeof(AutoNextWaypointsPeds));
				ped = new GameObject("Pedestre", typeof(Animator));
				var olhos = new GameObject("olhos").transform;
				olhos.SetParent(ped.transform, false);
				olhos.localPosition = new Vector3(0, 0, 0.6f);
				var anda = ped.AddComponent<CYVEVIATraffic_PedWalk>();
				anda.posicaoDosRaycast = olhos;
				anda.waypoint = wps[0];
				ped.transform.position = new Vector3(20, 0, 0);
				navmesh = new GameObject("PedestreNavmesh", typeof(UnityEngine.AI.NavMeshAgent), typeof(Animator), typeof(mepPedestreNavmesh));
				// spawnMotorista on the seat object puts a seated driver, with no Rigidbody, under
				// it.
				banco = new GameObject("BancoMotorista", typeof(spawnMotorista));
			});
			Assert.Equal(wps[1], wps[0].GetComponent<WaiPointPeds>().nextWayPoint);
			h.Run("frames 90");
			// After 90 frames the walker is within 2 m of its first waypoint.
			Assert.True(Vector3.Distance(ped.transform.position, wps[0].position) < 2f);
			// The navmesh pedestrian was created at the origin and must have moved more than 5 m
			// away.
			Assert.True(navmesh.transform.position.magnitude > 5f);
			var motorista = banco.GetComponentInChildren<PedsCYVEVIASegueWayPoint>();
			Assert.True(motorista.tahSentado);
			Assert.Null(motorista.GetComponent<Rigidbody>());
		}
	}
}
