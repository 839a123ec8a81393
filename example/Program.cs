using System;
using System.Reflection;
using BehaviourMachine;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part of loading a level, which a scene would hold: builds one level from the game's
/// classes, drops a player unit, sends it to the enemy nest and plays until the game ends.
/// </summary>
static class Program
{
	static GameObject playerPrefab, enemyPrefab;
	static SummonUnit summon;
	static ClickCast clickCast;
	static BasicUnit tower, nest;
	static ResourceCollector collector;
	static GameObject winCanvas, loseCanvas;

	static void Main ()
	{
		playerPrefab = Unit (Engine.Prefab (new GameObject ("Player unit")), BasicUnit.type.player, 60, 2);
		LineRenderer line = playerPrefab.GetComponentInChildren<BasicUnit> ().gameObject.AddComponent<LineRenderer> ();
		line.enabled = false;
		playerPrefab.GetComponentInChildren<BasicUnit> ().gameObject.AddComponent<UiEffects> ();
		enemyPrefab = Unit (Engine.Prefab (new GameObject ("Enemy")), BasicUnit.type.enemy, 12, 1.5f);
		GameObject enemyBody = enemyPrefab.GetComponentInChildren<BasicUnit> ().gameObject;
		enemyBody.GetComponent<Planetcharacter> ().notnav = true;
		enemyBody.AddComponent<BehaviourTree> ();
		enemyBody.AddComponent<CheckTarget> ();
		enemyBody.AddComponent<Follow> ().precision = 1;

		Engine.AddScene ("Level", BuildLevel);
		SceneManager.LoadScene ("Level");
		Engine.Step (1 / 60f);
		Engine.Step (1 / 60f);

		// Drop a unit beside the tower, select it through its slot and send it to the nest.
		summon.turnSummonOn (playerPrefab);
		Input.mousePosition = ScreenPoint (Surface (0.2f, -0.2f, 1));
		Input.PressMouseButton (0);
		Engine.Step (1 / 60f);
		Engine.Step (1 / 60f);
		CommandSystem.Instance ().SelectProcess (0);
		Input.mousePosition = ScreenPoint (nest.transform.position);
		clickCast.clickCommand ();
		BasicUnit player = FindPlayer ();

		for (int frame = 1; frame <= 300 * 60 && !WinLose.Instance ().isgamedone (); frame++) {
			Engine.Step (1 / 60f);
			if (frame % 60 == 0) {
				Console.WriteLine ("{0,3} s  {1}, {2}  unit {3}  tower {4}  nest {5}  enemies {6}", frame / 60,
					collector.metalText.text, collector.energyText.text, player == null ? "dead" : player.health.ToString (),
					tower == null ? "destroyed" : tower.health.ToString (), nest == null ? "destroyed" : nest.health.ToString (),
					UnityEngine.Object.FindObjectsOfType<Follow> ().Length);
			}
		}
		Console.WriteLine (winCanvas.activeSelf ? "Outcome: won" : loseCanvas.activeSelf ? "Outcome: lost" : "Outcome: time is up");
	}

	static BasicUnit FindPlayer ()
	{
		foreach (BasicUnit bu in UnityEngine.Object.FindObjectsOfType<BasicUnit> ()) {
			if (bu.unitype == BasicUnit.type.player && bu != tower) {
				return bu;
			}
		}
		return null;
	}

	static void BuildLevel ()
	{
		GameObject planet = new GameObject ("Planet") { layer = 12 };
		planet.AddComponent<isplanet> ();
		planet.AddComponent<SphereCollider> ().radius = 10;

		GameObject cam = new GameObject ("Main Camera");
		cam.transform.position = new Vector3 (0, 0, 40);
		cam.transform.forward = new Vector3 (0, 0, -1);
		cam.AddComponent<Camera> ();
		TouchCamera touch = cam.AddComponent<TouchCamera> ();
		touch.planettf = planet.transform;
		touch.min = 20;
		touch.max = 80;

		GameObject managers = new GameObject ("Managers");
		managers.AddComponent<GameEventsManager> ();
		managers.AddComponent<AudioSource> ();
		managers.AddComponent<SoundCtrl> ().clips = new[] { Clip (0.2f), Clip (0.5f) };
		managers.AddComponent<Metal> ();
		managers.AddComponent<Energy> ();
		winCanvas = Hidden ("Win canvas");
		loseCanvas = Hidden ("Lose canvas");
		WinLose winLose = managers.AddComponent<WinLose> ();
		winLose.winSFX = Clip (2);
		winLose.loseSFX = Clip (2);
		winLose.winCanvas = winCanvas;
		winLose.loseCanvas = loseCanvas;
		winLose.metalDisp = Hidden ("Metal display");
		winLose.energyDisp = Hidden ("Energy display");
		winLose.notification = new GameObject ("Notification");
		CommandSystem commands = managers.AddComponent<CommandSystem> ();
		commands.maxunits = 3;
		commands.highlight = new Color32 (255, 255, 0, 255);
		commands.baseUIcolor = Color.white;
		commands.selectedUIColor = new Color (0, 1, 0);
		commands.buttons = new System.Collections.Generic.List<Image> ();
		for (int i = 0; i < commands.maxunits; i++) {
			commands.buttons.Add (new GameObject ("Slot " + i).AddComponent<Image> ());
		}
		clickCast = managers.AddComponent<ClickCast> ();
		GameObject music = new GameObject ("Music");
		music.AddComponent<AudioSource> ();
		music.AddComponent<MusicCtrl> ().songs = new[] { Clip (30), Clip (40) };
		summon = new GameObject ("Drop button").AddComponent<SummonUnit> ();
		summon.dropSFX = Clip (0.5f);

		// The path runs over the surface from the nest to the tower.
		GameObject path = new GameObject ("Path");
		for (int i = 0; i <= 6; i++) {
			Part ("Point " + i, path.transform, 0).transform.position = Surface (1.2f - 0.2f * i, 0.8f - 0.8f * i / 6, 1);
		}
		pathtracker tracker = path.AddComponent<pathtracker> ();
		tracker.pathpoints = new System.Collections.Generic.List<Transform> ();

		nest = Unit (new GameObject ("Nest"), BasicUnit.type.enemy, 40, 0).GetComponentInChildren<BasicUnit> ();
		nest.transform.root.position = Surface (1.2f, 0.8f, 1);
		EnemySpawner spawner = nest.transform.root.gameObject.AddComponent<EnemySpawner> ();
		spawner.spawnrate = 10;
		EnemySpawnManager spawns = managers.AddComponent<EnemySpawnManager> ();
		spawns.spawners.Add (spawner);
		spawns.paths.Add (tracker);
		spawns.enemy = enemyPrefab;

		tower = Unit (new GameObject ("Tower"), BasicUnit.type.player, 150, 0).GetComponentInChildren<BasicUnit> ();
		tower.transform.root.position = Surface (0, 0, 1);
		Tower bar = tower.gameObject.AddComponent<Tower> ();
		typeof (Tower).GetField ("towerHealthBarImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (bar, new GameObject ("Tower bar").AddComponent<Image> ());
		tower.transform.root.gameObject.AddComponent<Towercheck> ();
		collector = tower.transform.root.gameObject.AddComponent<ResourceCollector> ();
		collector.ticklength = 1;
		collector.metalText = new GameObject ("Metal text").AddComponent<Text> ();
		collector.energyText = new GameObject ("Energy text").AddComponent<Text> ();
	}

	/// <summary>A unit as the game lays it out: a root on layer 10 kept on the surface, and a body that fights and walks.</summary>
	static GameObject Unit (GameObject root, BasicUnit.type type, int health, float speed)
	{
		root.layer = 10;
		GameObject body = Part ("Body", root.transform, 11);
		root.AddComponent<SphereCollider> ();
		root.AddComponent<PlanetObject> ().height = 0.5f;
		body.AddComponent<SphereCollider> ();
		body.AddComponent<MeshRenderer> ();
		body.AddComponent<Seeker> ();
		Planetcharacter pc = body.AddComponent<Planetcharacter> ();
		pc.speed = speed;
		pc.proximityvariance = 0.5f;
		BasicUnit bu = body.AddComponent<BasicUnit> ();
		bu.unitype = type;
		bu.health = health;
		bu.sheild = health / 4;
		bu.regenamount = 1;
		bu.autodamage = type == BasicUnit.type.player ? 4 : 2;
		bu.attackrate = 1;
		bu.attackrange = 3;
		bu.deathsfxID = 1;
		bu.hitcolor = new Color32 (255, 0, 0, 255);
		return root;
	}

	static GameObject Part (string name, Transform parent, int layer)
	{
		GameObject go = new GameObject (name) { layer = layer };
		go.transform.SetParent (parent);
		return go;
	}

	static GameObject Hidden (string name)
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	static AudioClip Clip (float seconds)
	{
		return AudioClip.Create ("clip", (int)(seconds * 44100), 1, 44100, false);
	}

	static Vector3 Surface (float x, float y, float z)
	{
		return new Vector3 (x, y, z).normalized * 10.5f;
	}

	/// <summary>The pixel where the main camera sees a point: what a player's pointer would be over.</summary>
	static Vector3 ScreenPoint (Vector3 world)
	{
		Transform cam = Camera.main.transform;
		Vector3 d = world - cam.position;
		float depth = Vector3.Dot (d, cam.forward);
		float tan = (float)Math.Tan (Camera.main.fieldOfView * Math.PI / 360);
		float x = Vector3.Dot (d, cam.right) / depth / (tan * Screen.width / Screen.height);
		float y = Vector3.Dot (d, cam.up) / depth / tan;
		return new Vector3 ((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, 0);
	}
}
