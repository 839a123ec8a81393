/*
 * Runs the command, movement, enemy and win/lose scripts through the stub engine on a planet made
 * by World.Planet. Small helpers build the recurring pieces: a camera 30 units out on +z facing
 * the centre, a command system with two slot buttons, path trackers whose child objects mark
 * points, enemies, and win/lose screens with inactive canvases. Mouse input is faked by setting
 * Input.mousePosition and pressing button 0. Time advances by Engine.Step for one frame or
 * World.Run for a span in seconds, and each test asserts on positions, colours, selections and
 * game state afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommandTests
{
	const BasicUnit.type Player = BasicUnit.type.player, Foe = BasicUnit.type.enemy;
	static readonly Vector3 Centre = new Vector3 (960, 540, 0);

	/// <summary>
	/// A point on the radius-10 sphere above the given x-z point, y = sqrt(100 - x*x - z*z); S(0,
	/// 6) is (0, 8, 6) and S(4, 0) is about (4, 9.17, 0).
	/// </summary>
	static Vector3 S (float x, float z) { return new Vector3 (x, (float)System.Math.Sqrt (100 - x * x - z * z), z); }

	static Camera Cam ()
	{
		// From (0, 0, 30), looking at the origin gives forward (0, 0, -1), toward the planet and
		// the spot (0, 0, 10) where the click test puts its unit.
		GameObject go = World.Make ("cam", new Vector3 (0, 0, 30));
		go.transform.LookAt (Vector3.zero, Vector3.up);
		return go.AddComponent<Camera> ();
	}

	static CommandSystem Commands ()
	{
		// Two slot images to match maxunits 2; the tests read them back as cs.buttons [0] and [1].
		var b = new List<Image> { new GameObject ().AddComponent<Image> (), new GameObject ().AddComponent<Image> () };
		// Magenta survives the Color32 round trip exactly (1 becomes 255 and back to 1), so the
		// click test can compare the material colour with Color.magenta.
		return World.Add<CommandSystem> (new GameObject (), ("maxunits", 2), ("buttons", b), ("highlight", (Color32)Color.magenta), ("baseUIcolor", Color.clear), ("selectedUIColor", Color.black));
	}

	/// <summary>
	/// Builds a unit high above the surface at (0, 50, 0) and hands its root to Engine.Prefab; the
	/// summon and nest tests use the result as the original to copy.
	/// </summary>
	static GameObject Proto (BasicUnit.type t) { return Engine.Prefab (World.Unit (t, new Vector3 (0, 50, 0)).transform.root.gameObject); }

	static void Click (Vector3 at)
	{
		Input.mousePosition = at;
		Input.PressMouseButton (0);
		Engine.Step (0.02f);
	}

	static pathtracker Path (params Vector3[] points)
	{
		// The list starts empty and each point becomes a child of the tracker's transform; the
		// follow test later finds the points through pathpoints in the order given.
		pathtracker p = World.Add<pathtracker> (new GameObject (), ("pathpoints", new List<Transform> ()));
		foreach (Vector3 v in points) {
			World.Make ("point", v, 0, p.transform);
		}
		return p;
	}

	static Planetcharacter Walker () { return World.Unit (Player, new Vector3 (0, 10, 0)).GetComponent<Planetcharacter> (); }

	static GameObject Enemy ()
	{
		BasicUnit bu = World.Unit (Foe, new Vector3 (0, 10, 0), health: 1000);
		bu.GetComponent<Planetcharacter> ().notnav = true;
		bu.gameObject.AddComponent<BehaviourMachine.BehaviourTree> ();
		return bu.gameObject;
	}

	static GameObject Off ()
	{
		GameObject go = new GameObject ();
		go.SetActive (false);
		return go;
	}

	static WinLose Screens ()
	{
		// The WinLose looked up here must already exist, and both callers run World.Planet first.
		WinLose wl = Object.FindObjectOfType<WinLose> ();
		wl.winCanvas = Off ();
		wl.loseCanvas = Off ();
		wl.metalDisp = Off ();
		wl.energyDisp = Off ();
		wl.notification = new GameObject ();
		// One 5 s clip serves as both win and lose sound, so it is still playing when the end
		// tests check SoundCtrl.
		wl.winSFX = wl.loseSFX = World.Clip (5);
		// The end tests count on these: a win turns stored metal 10 into 10 + 5 = 15 and stores
		// energy 3, and a loss brings the sum 5 + 3 = 8 down to 0.
		Metal.instance.currentPlanetMetalValue = 5;
		Energy.instance.currentPlanetEnergyValue = 3;
		return wl;
	}

	[Fact]
	public void ClickSelectsTheUnitUnderTheMouseAndAGroundClickSendsItThere ()
	{
		World.Planet ();
		Cam ();
		CommandSystem cs = Commands ();
		BasicUnit bu = World.Unit (Player, new Vector3 (0, 0, 10));
		GameObject range = Off ();
		LineRenderer lr = bu.gameObject.AddComponent<LineRenderer> ();
		lr.enabled = false;
		World.Add<UiEffects> (bu.gameObject, ("uiImage", cs.buttons [0]), ("RangeShower", range));
		ClickCast cc = new GameObject ().AddComponent<ClickCast> ();
		World.Run (0.1f);
		Input.mousePosition = Centre;
		cc.clickCommand ();
		World.Run (0.1f);
		Assert.True (bu.GetComponent<MeshRenderer> ().material.color == Color.magenta);
		Assert.True (lr.enabled && range.activeSelf && cs.buttons [0].color == Color.black);
		Assert.True (cs.checkCurrentMode (CommandSystem.CommandMode.SelectedUnit));
		// 300 pixels right of Centre, past the unit; the test records the layer-12 hit on the
		// planet there (mask 1 << 12) as the expected destination.
		Input.mousePosition = new Vector3 (1260, 540, 0);
		Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out RaycastHit ground, 100, 1 << 12);
		// This second click both orders the move and clears the selection, resetting the button
		// colour and hiding the line and range display.
		cc.clickCommand ();
		Assert.Empty (cs.GetSelectedUnits ());
		Assert.True (cs.checkCurrentMode (CommandSystem.CommandMode.Camera));
		Assert.True (cs.buttons [0].color == Color.clear && !lr.enabled && !range.activeSelf);
		World.Run (4);
		Assert.True (Vector3.Distance (bu.transform.position, ground.point) < 0.6f);
	}

	[Fact]
	public void SlotTogglesItsUnitAndFocusPansTheCameraOverIt ()
	{
		GameObject planet = World.Planet ();
		Camera cam = Cam ();
		TouchCamera tc = World.Add<TouchCamera> (cam.gameObject, ("planettf", planet.transform), ("panspeed", 90f), ("panvariance", 0.99f));
		CommandSystem cs = Commands ();
		BasicUnit bu = World.Unit (Player, new Vector3 (0, 10, 0));
		cs.addnewUnit (bu.transform.root.gameObject, 1);
		World.Run (0.1f);
		// The unit went into slot 1, so selecting slot 0 selects nothing.
		cs.SelectProcess (0);
		Assert.Empty (cs.GetSelectedUnits ());
		cs.SelectProcess (1);
		Assert.Equal (new[] { bu.gameObject }, cs.GetSelectedUnits ());
		cs.focuslatestunit ();
		World.Run (3);
		// A dot above 0.99 means the view points within about 8 degrees of straight down onto the
		// unit at the top of the planet.
		Assert.True (tc.panDone && Vector3.Dot (cam.transform.forward, -Vector3.up) > 0.99f);
		cs.SelectProcess (1);
		Assert.Empty (cs.GetSelectedUnits ());
	}

	[Fact]
	public void SelectButtonTogglesBetweenItsTwoColours ()
	{
		Engine.Reset ();
		SelectUI ui = World.Add<SelectUI> (new GameObject (), ("basecolor", Color.clear), ("selectColor", Color.black));
		Image img = ui.gameObject.AddComponent<Image> ();
		Engine.Step (0.1f);
		ui.selectbutton ();
		Assert.True (img.color == Color.black);
		ui.selectbutton ();
		Assert.True (img.color == Color.clear);
	}

	[Fact]
	public void OnlyAClickOnThePlanetAfterTurnOnDropsTheUnitIntoItsSlot ()
	{
		World.Planet ();
		Cam ();
		CommandSystem cs = Commands ();
		GameObject proto = Proto (Player);
		proto.GetComponentInChildren<BasicUnit> ().gameObject.AddComponent<UiEffects> ();
		SummonUnit su = World.Add<SummonUnit> (new GameObject (), ("unitid", 1), ("dropSFX", World.Clip (1)));
		Click (Centre);
		su.turnSummonOn (proto);
		// Screen corner (0, 0) misses the planet, so nothing drops and the summon stays on for the
		// next click.
		Click (Vector3.zero);
		Assert.Empty (Object.FindObjectsOfType<BasicUnit> ());
		Click (Centre);
		BasicUnit bu = Object.FindObjectOfType<BasicUnit> ();
		Assert.True (bu.transform.root.position == new Vector3 (0, 0, 20));
		// unitid 1 puts the unit in existingUnits slot 1 and ties its UiEffects image to button 1.
		Assert.Same (bu.gameObject, World.Get<List<GameObject>> (cs, "existingUnits") [1]);
		Assert.Same (cs.buttons [1], bu.GetComponent<UiEffects> ().uiImage);
		// su == null uses the stub's Object ==, which is true once the SummonUnit has been
		// destroyed.
		Assert.True (SoundCtrl.Instance ().source.isPlaying && su == null);
	}

	[Fact]
	public void SpawnedObjectFallsAlongItsCurveToItsRestingHeight ()
	{
		World.Planet ();
		GameObject proto = World.Make ("drop", Vector3.zero);
		World.Add<PlanetObject> (proto, ("height", 2f));
		World.Add<OrbitalObj> (proto, ("fallcurve", new AnimationCurve (new Keyframe (0, 1), new Keyframe (1, 0))), ("falllength", 1f), ("heightmod", 10f));
		Engine.Prefab (proto);
		ClickCast cc = World.Add<ClickCast> (new GameObject (), ("dropheight", 20f));
		Physics.Raycast (new Vector3 (0, 30, 0), -Vector3.up, out RaycastHit hit, 50, 1 << 12);
		cc.spawnunit (proto, hit);
		Transform drop = Object.FindObjectOfType<OrbitalObj> ().transform;
		// y 30 is dropheight 20 above the planet top at y 10, the radius the walk test keeps units
		// on.
		Assert.Equal (30, drop.position.y, 3);
		World.Run (0.5f);
		Assert.InRange (drop.position.y, 16, 18);
		World.Run (1);
		// At rest, y 12 is the surface at 10 plus height 2, and the OrbitalObj component is gone
		// once the fall ends.
		Assert.True (drop.position == new Vector3 (0, 12, 0));
		Assert.Null (drop.GetComponent<OrbitalObj> ());
	}

	[Fact]
	public void ObjectsKeepTheirHoverAboveTheSurfaceAndFaceTheCamera ()
	{
		World.Planet ();
		Camera cam = Cam ();
		GameObject go = World.Make ("grid", new Vector3 (0, 20, 0));
		// It starts facing away from the camera, so the last check shows that facecamera turned
		// it.
		go.transform.forward = -Vector3.forward;
		Transform child = World.Make ("cell", new Vector3 (0, 20, 5), 0, go.transform).transform;
		World.Add<attachtoPlanet> (go, ("hover", 2f));
		go.AddComponent<facecamera> ();
		World.Run (0.1f);
		Assert.True (go.transform.position == new Vector3 (0, 12, 0));
		Assert.Equal (12, child.position.magnitude, 3);
		// 0.999 allows about 2.6 degrees off the direction to the camera.
		Assert.True (Vector3.Dot (go.transform.forward, (cam.transform.position - go.transform.position).normalized) > 0.999f);
	}

	[Fact]
	public void UnitWalksItsPathOverTheSurfaceToTheDestination ()
	{
		World.Planet ();
		Planetcharacter pc = Walker ();
		World.Run (0.1f);
		pc.findnewpath (S (0, 6));
		for (int i = 0; i < 300; i++) {
			Engine.Step (1 / 60f);
			// Over all 300 frames (5 s) the unit must stay within 0.1 of the radius-10 surface.
			Assert.InRange (pc.transform.position.magnitude, 9.9f, 10.1f);
		}
		Assert.True (Vector3.Distance (pc.transform.position, S (0, 6)) < 0.5f);
		Assert.False (pc.ismoving ());
		// a destination too near for a path is nudged to, and there the unit settles
		pc.findnewpath (S (0.8f, 6));
		World.Run (1);
		Vector3 at = pc.transform.position;
		Engine.Step (1 / 60f);
		Assert.True (pc.transform.position == at && Vector3.Distance (at, S (0.8f, 6)) < 0.5f);
	}

	[Fact]
	public void WaitPausesTheWalkAndIdleUnitsPushApart ()
	{
		World.Planet ();
		Planetcharacter pc = Walker ();
		// a and b start about 2.01 apart (sqrt(0.04 + 4)) and are never ordered to move, yet must
		// end more than 4 apart.
		Transform a = World.Unit (Player, new Vector3 (10, 0, 0)).transform;
		Transform b = World.Unit (Player, new Vector3 (9.8f, 2, 0)).transform;
		World.Run (0.1f);
		pc.findnewpath (S (0, 6));
		Engine.Step (1 / 60f);
		pc.wait (1);
		Vector3 at = pc.transform.position;
		// 0.9 s is still inside the 1 s wait, so the unit must not have moved; by 1.4 s it walks
		// again.
		World.Run (0.9f);
		Assert.True (pc.transform.position == at);
		World.Run (0.5f);
		Assert.True (Vector3.Distance (pc.transform.position, at) > 0.5f);
		Assert.True (Vector3.Distance (a.position, b.position) > 4);
	}

	[Fact]
	public void FollowWalksThePathPointsInOrderAndParksAtTheLast ()
	{
		World.Planet ();
		pathtracker path = Path (S (4, 0), S (0, 4), S (-4, 0));
		Follow f = World.Add<Follow> (Enemy (), ("currentpath", path), ("precision", 1f));
		var seen = new List<int> ();
		// 600 frames of 1/60 s (10 s) log each point's index the first time the follower comes
		// within 1.1 of it, just over the precision of 1.
		for (int i = 0; i < 600; i++) {
			Engine.Step (1 / 60f);
			int j = path.pathpoints.FindIndex (p => Vector3.Distance (p.position, f.transform.position) < 1.1f);
			if (j >= 0 && !seen.Contains (j)) {
				seen.Add (j);
			}
		}
		Assert.Equal (new[] { 0, 1, 2 }, seen);
		Vector3 parked = f.transform.position;
		World.Run (1);
		Assert.True (f.transform.position == parked);
	}

	[Fact]
	public void CheckTargetHoldsTheWalkWhileTheEnemyHasATarget ()
	{
		World.Planet ();
		GameObject e = Enemy ();
		World.Add<CheckTarget> (e);
		World.Add<Follow> (e, ("currentpath", Path (S (0, -6))), ("precision", 1f));
		// S(6, 0) = (6, 8, 0) is about 6.3 from the enemy at (0, 10, 0).
		BasicUnit player = World.Unit (Player, S (6, 0), health: 1000);
		World.Run (1);
		Assert.True (e.GetComponent<BasicUnit> ().hastarget () && e.transform.position == new Vector3 (0, 10, 0));
		// The opposite pole is 20 away; with its target gone, the enemy must resume its walk
		// toward the path point at negative z.
		player.transform.root.position = new Vector3 (0, -10, 0);
		World.Run (1);
		Assert.True (e.transform.position.z < -1);
	}

	[Fact]
	public void SeekGivesAnEnemyWithoutAPathTheNearestOne ()
	{
		World.Planet ();
		// From the enemy at (0, 10, 0), S(-8, 0) = (-8, 6, 0) is about 8.9 away and S(0, 5), about
		// (0, 8.66, 5), about 5.2, so Seek must choose the second.
		Path (S (-8, 0));
		Path (S (0, 5));
		GameObject e = Enemy ();
		e.AddComponent<Seek> ();
		World.Add<Follow> (e, ("precision", 1f));
		World.Run (4);
		Assert.True (Vector3.Distance (e.transform.position, S (0, 5)) < 1.1f);
	}

	[Fact]
	public void NestSpawnsEnemiesAndTheLevelIsWonOnlyOnceNestAndEnemiesAreGone ()
	{
		World.Planet ();
		pathtracker path = Path (S (0, 5));
		GameObject nest = World.Make ("nest", new Vector3 (0, 10, 0));
		EnemySpawnManager m = EnemySpawnManager.Instance ();
		m.spawners.Add (World.Add<EnemySpawner> (nest, ("spawnrate", 1f)));
		Building b = World.Add<Building> (nest, ("health", 5));
		m.paths.Add (path);
		m.enemy = Proto (Foe);
		WinLose wl = Screens ();
		PlayerPrefs.SetInt ("metal", 10);
		World.Run (1.2f);
		BasicUnit e = Assert.Single (Object.FindObjectsOfType<BasicUnit> ());
		e.health = 0;
		World.Run (1);
		Assert.False (wl.isgamedone ());
		// The first enemy's death is followed by a new one, which gets the manager's only path.
		e = Assert.Single (Object.FindObjectsOfType<BasicUnit> ());
		Assert.Same (path, e.GetComponent<Planetcharacter> ().currentpath);
		b.health = 0;
		World.Unit (Player, S (0, -5), health: 0);
		World.Run (0.1f);
		// The nest is gone, but a living enemy still keeps the game from being won.
		Assert.True (nest == null && !wl.isgamedone ());
		e.health = 0;
		// the 1 s death sounds are over, the 5 s win sound is not
		World.Run (2);
		Assert.True (wl.winCanvas.activeSelf && wl.metalDisp.activeSelf && !wl.notification.activeSelf);
		Assert.Equal (15, PlayerPrefs.GetInt ("metal"));
		Assert.Equal (3, PlayerPrefs.GetInt ("energy"));
		Assert.True (SoundCtrl.Instance ().source.isPlaying);
		Assert.Equal (0, Time.timeScale);
		MenuManager mm = Off ().AddComponent<MenuManager> ();
		foreach (string c in "main pauseMenu optionsMenu soundOptionsMenu controlsOptionsMenu".Split ()) {
			World.Set (mm, c + "Canvas", new GameObject ());
		}
		// Resuming from the menu must leave time stopped after the win.
		mm.ResumeGame ();
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void DestroyingTheLastTowerLosesTheGame ()
	{
		World.Planet ();
		WinLose wl = Screens ();
		GameObject t1 = new GameObject (), t2 = new GameObject ();
		t1.AddComponent<Towercheck> ();
		t2.AddComponent<Towercheck> ();
		World.Run (0.1f);
		Object.Destroy (t1);
		World.Run (0.1f);
		// With one tower left the game goes on.
		Assert.False (wl.isgamedone ());
		Object.Destroy (t2);
		World.Run (0.1f);
		Assert.True (wl.loseCanvas.activeSelf && wl.energyDisp.activeSelf && !wl.notification.activeSelf);
		Assert.Equal (0, Metal.instance.currentPlanetMetalValue + Energy.instance.currentPlanetEnergyValue);
		Assert.True (SoundCtrl.Instance ().source.isPlaying);
		Assert.Equal (0, Time.timeScale);
	}
}
