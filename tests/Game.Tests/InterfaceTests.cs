using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so each test has its own panels.
	/// </summary>
	GameObject[] panels = new GameObject[5];

	static string Out (System.Action action)
	{
		// Console output is captured only while the action runs, then the previous writer is put
		// back.
		TextWriter console = System.Console.Out;
		StringWriter w = new StringWriter ();
		System.Console.SetOut (w);
		action ();
		System.Console.SetOut (console);
		return w.ToString ();
	}

	static void Step ()
	{
		Engine.Step (0.02f);
	}

	static GameObject Hidden ()
	{
		GameObject go = new GameObject ();
		go.SetActive (false);
		return go;
	}

	static TouchCamera Cam (GameObject planet)
	{
		GameObject c = World.Make ("camera", new Vector3 (0, 0, -30));
		c.AddComponent<Camera> ();
		return World.Add<TouchCamera> (c, ("planettf", planet.transform), ("cameraspeed", 1f), ("fieldspeed", 5f), ("min", 20f), ("max", 80f),
			("scrollspeed", 1f), ("panspeed", 90f), ("panvariance", 0.99f));
	}

	MenuManager Menu (TouchCamera tc)
	{
		for (int i = 0; i < 5; i++) {
			panels [i] = new GameObject ();
		}
		GameObject m = new GameObject ();
		for (int i = 0; i < 2; i++) {
			World.Make ("audio", Vector3.zero, 0, m.transform).AddComponent<AudioSource> ();
		}
		// Zoom, drag, music and sfx, in that order; the second menu must read them back.
		Slider[] s = new[] { 0.5f, 0.25f, 0.4f, 0.6f }.Select (v => World.Add<Slider> (new GameObject (), ("value", v))).ToArray ();
		return World.Add<MenuManager> (m, ("touchCamera", tc), ("mainCanvas", panels [0]), ("pauseMenuCanvas", panels [1]), ("optionsMenuCanvas", panels [2]),
			("soundOptionsMenuCanvas", panels [3]), ("controlsOptionsMenuCanvas", panels [4]),
			("zoomSlider", s [0]), ("dragSlider", s [1]), ("musicslider", s [2]), ("sfxslider", s [3]));
	}

	string Open ()
	{
		// One digit per panel, in the order main, pause, options, sound, controls; "01000" means
		// only pause is open.
		return string.Concat (panels.Select (p => p.activeSelf ? 1 : 0));
	}

	[Fact]
	public void TowersCollectResourcesOnceUnlockedEachTickAndShowThem ()
	{
		World.Planet ();
		Text metal = new GameObject ().AddComponent<Text> (), energy = new GameObject ().AddComponent<Text> ();
		ResourceCollector[] c = new ResourceCollector[3];
		for (int i = 0; i < 3; i++) {
			c [i] = World.Add<ResourceCollector> (new GameObject (), ("ticklength", 1f), ("metalText", metal), ("energyText", energy));
		}
		ResourceCollectorUnlocker u = World.Add<ResourceCollectorUnlocker> (new GameObject (), ("firstTower", c [0].gameObject), ("secondTower", c [1].gameObject),
			("thirdTower", c [2].gameObject), ("firstUnlockTime", 0.5f), ("secondUnlockTime", 3f), ("thirdUnlockTime", 4f));
		// Only the first tower is unlocked by 2.8 s; the others unlock at 3 s and 4 s.
		World.Run (2.8f);
		Assert.Equal ((6, 2), (Metal.instance.currentPlanetMetalValue, Energy.instance.currentPlanetEnergyValue));
		Assert.Equal (("Metal : 6", "Energy : 2"), (metal.text, energy.text));
		Assert.True (c [0].enabled && !c [1].enabled && !c [2].enabled);
		World.Run (1.5f);
		// By 4.3 s all three are on, and the unlocker has turned itself off.
		Assert.True (c [1].enabled && c [2].enabled && !u.enabled);
	}

	[Fact]
	public void ButtonsBlinkWhileATowerIsActive ()
	{
		Engine.Reset ();
		GameObject tower = new GameObject ();
		Image image = new GameObject ().AddComponent<Image> ();
		Blink b = World.Add<Blink> (image.gameObject, ("maskableGraphic", image), ("startColor", Color.black));
		// The collector is disabled, yet its object is active, and that is enough to blink.
		World.Add<ResourceBLinkCheck> (new GameObject (), ("towers", new List<ResourceCollector> { World.Add<ResourceCollector> (tower, ("enabled", false)) }),
			("blinks", new List<Blink> { b }));
		World.Run (0.5f);
		Assert.True (b.enabled && image.color.r == 0 && image.color.a < 1);
		tower.SetActive (false);
		World.Run (0.1f);
		Assert.False (b.enabled);
		// A destroyed tower turns blinking back on, unlike an inactive one.
		Object.Destroy (tower);
		World.Run (0.1f);
		Assert.True (b.enabled);
	}

	[Fact]
	public void EventsRevealTheirObjectsOnClickAndOnDestruction ()
	{
		Engine.Reset ();
		GameObject first = Hidden (), last = Hidden (), nest = new GameObject ();
		// The null entry and the index 7 past the end of the list must not stop the nest from
		// revealing index 2.
		World.Add<GameEventsManager> (new GameObject (), ("reservedEvents", new List<GameObject> { first, null, last }));
		GameEventClick[] clicks = new[] { true, false }.Select (d => {
			GameObject button = new GameObject ();
			return World.Add<GameEventClick> (button, ("destroyTrigger", d), ("clickTrigger", button.AddComponent<EventTrigger> ()));
		}).ToArray ();
		World.Add<DestructionCalledEvent> (nest, ("eventIndiciesToUnlock", new List<int> { 1, 7, 2 }));
		clicks [0].ClickGameEevnt ();
		Step ();
		Assert.True (first.activeSelf && !last.activeSelf);
		clicks [1].ClickGameEevnt ();
		Object.Destroy (nest);
		Step ();
		// Only the click with destroyTrigger set removes its EventTrigger.
		Assert.True (last.activeSelf && clicks [0].clickTrigger == null && clicks [1].clickTrigger != null);
	}

	[Fact]
	public void DraggingOrbitsTheCameraAboutThePlanetInvertedWhenSet ()
	{
		TouchCamera tc = Cam (World.Planet ());
		CameraDrag drag = tc.gameObject.AddComponent<CameraDrag> ();
		Step ();
		Transform t = tc.transform;
		void Drag (float x, float y)
		{
			tc.DragCamera (new PointerEventData { delta = new Vector2 (x, y) });
		}
		Drag (10, 0);
		Assert.True (System.Math.Abs (t.position.x) > 1);
		tc.InvertDragX ();
		// Once inverted, the same drag must bring the camera back to its start.
		Drag (10, 0);
		Assert.True (Vector3.Distance (t.position, new Vector3 (0, 0, -30)) < 0.01f);
		Drag (0, 10);
		Assert.True (System.Math.Abs (t.position.y) > 1);
		tc.InvertDragY ();
		Drag (0, 10);
		Assert.True (Vector3.Distance (t.position, new Vector3 (0, 0, -30)) < 0.01f);
		// "Draging" is matched as the code writes it.
		Assert.Contains ("Draging", Out (drag.OnDrag));
	}

	[Fact]
	public void PinchAndScrollZoomStayWithinMinAndMax ()
	{
		TouchCamera tc = Cam (World.Planet ());
		Step ();
		void Pinch (float d)
		{
			Input.touches = new[] { new Touch (), new Touch { position = new Vector2 (d, 0) } };
			tc.DragZoom ();
			Step ();
		}
		Pinch (100);
		Pinch (200);
		Assert.Equal (55, tc.maincamera.fieldOfView);
		tc.ScrollZoom (new PointerEventData { scrollDelta = new Vector2 (0, 100) });
		// A large scroll is clamped to max 80; the reverse scroll is clamped to min 20.
		Assert.Equal (80, tc.maincamera.fieldOfView);
		tc.ScrollZoom (new PointerEventData { scrollDelta = new Vector2 (0, -100) });
		Assert.Equal (20, tc.maincamera.fieldOfView);
	}

	[Fact]
	public void FocusPansUntilTheTargetIsUnderTheCamera ()
	{
		TouchCamera tc = Cam (World.Planet ());
		Step ();
		// The target is at (0, 10, 0), so the pan ends above the planet at about y 30.
		tc.FocusCamera (World.Make ("unit", new Vector3 (0, 10, 0)).transform);
		World.Run (0.5f);
		Assert.False (tc.panDone);
		World.Run (1.5f);
		Assert.True (tc.panDone && tc.transform.position.y > 29);
	}

	[Fact]
	public void MenuOpensEachPanelResumesAndSavesItsSettingsForTheNext ()
	{
		GameObject planet = World.Planet ();
		TouchCamera tc = Cam (planet);
		MenuManager m = Menu (tc);
		Step ();
		m.OpenPauseMenu ();
		Assert.True (Open () == "01000" && Time.timeScale == 0);
		m.OpenSoundOptionsMenu ();
		Assert.Equal ("00010", Open ());
		m.OpenControlOptionsMenu ();
		Assert.Equal ("00001", Open ());
		m.OpenOptionsMenu ();
		Assert.Equal ("00100", Open ());
		m.CloseAll ();
		Assert.Equal ("00000", Open ());
		m.ResumeGame ();
		Assert.True (Open () == "10000" && Time.timeScale == 1);
		m.InvertZoom ();
		m.ZoomSensitivity ();
		m.DragSensitivity ();
		m.InvertDragx ();
		m.changevolumemusic ();
		m.changevolumesfx ();
		Object.Destroy (m.gameObject);
		Step ();
		// A fresh camera starts at fieldspeed 5 and cameraspeed 1, so the values below can only
		// come from the saved settings.
		tc = Cam (planet);
		m = Menu (tc);
		Step ();
		// 5 × zoom 0.5, inverted, is -2.5; 1 × drag 0.25 is 0.25.
		Assert.Equal ((-2.5f, 0.25f), (tc.fieldspeed, tc.cameraspeed));
		Assert.Equal (-1, World.Get<int> (tc, "invertx"));
		// The first AudioSource gets the sfx volume 0.6 and the second the music volume 0.4.
		Assert.Equal (new[] { 0.6f, 0.4f }, m.GetComponentsInChildren<AudioSource> ().Select (s => s.volume));
	}

	[Fact]
	public void MenuRestartsTheLevelExitsToMainMenuAndQuits ()
	{
		Engine.Reset ();
		int builds = 0;
		MenuManager m = null;
		Engine.AddScene ("main", () => { });
		Engine.AddScene ("level", () => {
			builds++;
			m = Menu (null);
		});
		SceneManager.LoadScene (1);
		Step ();
		m.RestartGame ();
		Step ();
		// Restarting builds the level a second time.
		Assert.True (builds == 2 && SceneManager.GetActiveScene ().buildIndex == 1);
		m.ExitToMainMenu ();
		Step ();
		Assert.Equal (0, SceneManager.GetActiveScene ().buildIndex);
		m.ExitGame ();
		Assert.True (Engine.HasQuit);
	}

	[Fact]
	public void PanelsOpenAndCloseTimeIsRestoredAndAPopUpSlidesIn ()
	{
		Engine.Reset ();
		OpenClosePanel o = World.Add<OpenClosePanel> (new GameObject (), ("panels", new List<GameObject> { new GameObject (), Hidden () }));
		o.openPanel (1);
		Assert.True (o.panels [0].activeSelf && o.panels [1].activeSelf);
		o.closeAllPanels (1);
		Assert.True (!o.panels [0].activeSelf && o.panels [1].activeSelf);
		PopUp p = World.Add<PopUp> (new GameObject ("popup", typeof (RectTransform)), ("finalPosition", new Vector2 (100, 0)), ("speed", 30f));
		p.transform.position = new Vector3 (500, 500, 0);
		World.Add<MenuTimeRestore> (new GameObject ());
		// MenuTimeRestore must set time back to 1 within the next step.
		Time.timeScale = 0;
		p.StartPopUp ();
		Step ();
		Assert.True (p.transform.position == new Vector3 (30, 0, 0) && Time.timeScale == 1);
		World.Run (0.1f);
		Assert.True (p.transform.position == new Vector3 (100, 0, 0));
	}

	[Fact]
	public void LevelChangeShowsLoadingWaitsAndLoadsTheSceneSurvivingIt ()
	{
		Engine.Reset ();
		Engine.AddScene ("main", () => { });
		Engine.AddScene ("level", () => { });
		LevelChange lc = World.Add<LevelChange> (new GameObject (), ("LoadingPanel", Hidden ()), ("delayTimer", 0.5f));
		Step ();
		lc.SceneChange ("level");
		Assert.True (lc.LoadingPanel.activeSelf);
		World.Run (0.4f);
		// Before delayTimer 0.5 runs out, no scene has been loaded.
		Assert.Equal (-1, SceneManager.GetActiveScene ().buildIndex);
		World.Run (0.2f);
		// The LevelChange object survives the load.
		Assert.True (SceneManager.GetActiveScene ().name == "level" && lc != null);
		new GameObject ().AddComponent<ResetGame> ().resetscene ();
		Step ();
		Assert.Equal (0, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void MusicPlaysItsSongsInTurnAndLoops ()
	{
		Engine.Reset ();
		// Songs of 1 s and 2 s play back to back: song 0 from 0 to 1 s, song 1 from 1 to 3 s, then
		// song 0 again from 3 to 4 s.
		AudioClip[] songs = { World.Clip (1), World.Clip (2) };
		MusicCtrl mc = World.Add<MusicCtrl> (World.Add<AudioSource> (new GameObject ()).gameObject, ("songs", songs));
		World.Run (0.5f);
		// cursong holds the index of the next song, not the one playing.
		Assert.True (mc.source.isPlaying && mc.cursong == 1);
		World.Run (2);
		Assert.True (mc.source.isPlaying && mc.cursong == 2);
		World.Run (1);
		Assert.True (mc.source.isPlaying && mc.cursong == 1);
		World.Run (0.6f);
		mc.enabled = false;
		mc.playsong (0);
		// Playing a song by hand leaves cursong unchanged.
		Assert.True (mc.source.isPlaying && mc.source.clip == songs [0] && mc.cursong == 2);
		// the 2 s song playing before is stopped, so all is quiet once the 1 s song ends
		World.Run (1.5f);
		Assert.False (mc.source.isPlaying);
	}

	[Fact]
	public void SoundsPlayByIdByClipAndOnClick ()
	{
		World.Planet ();
		SoundCtrl s = SoundCtrl.Instance ();
		s.playclip (0);
		Assert.True (s.source.isPlaying);
		World.Run (1.1f);
		World.Add<ClickSFX> (new GameObject (), ("clicksound", World.Clip (1))).click ();
		Assert.True (s.source.isPlaying);
		World.Run (1.1f);
		s.playclip (World.Clip (2));
		World.Run (1.5f);
		Assert.True (s.source.isPlaying);
	}

	[Fact]
	public void WebLinksOpenEachPage ()
	{
		Engine.Reset ();
		WebLinkManager w = new GameObject ().AddComponent<WebLinkManager> ();
		string log = Out (() => {
			w.LinkToFacebook ();
			w.LinkToITch ();
			w.LinkToYouTube ();
			w.LinkToGooglePlay ();
		});
		Assert.Equal ("OpenURL https://social.example/ExampleGamePage/ OpenURL https://studio.example/ OpenURL https://video.example/channel/ExampleChannel"
			+ " OpenURL https://social.example/ExampleGamePage/", log.Trim ().ReplaceLineEndings (" "));
	}

	[Fact]
	public void SpotlightTakesTheFirstSpotAndShinesDownOnThePointer ()
	{
		World.Planet ();
		World.Make ("camera", new Vector3 (0, 0, -30)).AddComponent<Camera> ();
		new GameObject ().AddComponent<Light> ();
		Light spot = new GameObject ().AddComponent<Light> ();
		spot.type = LightType.Spot;
		spot.transform.forward = Vector3.right;
		SpotlightController sc = World.Add<SpotlightController> (new GameObject (), ("lightdistance", 5f));
		Step ();
		sc.moveLight (new PointerEventData { position = new Vector2 (960, 540) });
		// The ray through the pointer hits the planet at (0, 0, -10), and lightdistance 5 moves
		// the light back to (0, 0, -15).
		Assert.True (spot.transform.position == new Vector3 (0, 0, -15) && spot.transform.forward == Vector3.forward);
	}

	[Fact]
	public void PathTakesItsChildrenAsPointsReversedWhenAsked ()
	{
		Engine.Reset ();
		pathtracker[] paths = new[] { false, true }.Select (r => {
			GameObject path = new GameObject ();
			for (int i = 0; i < 3; i++) {
				World.Make ("p" + i, Vector3.zero, 0, path.transform);
			}
			// The list starts empty and is filled from the children in Start.
			return World.Add<pathtracker> (path, ("pathpoints", new List<Transform> ()), ("reversepath", r));
		}).ToArray ();
		Step ();
		Assert.Equal ("p0p1p2", string.Concat (paths [0].pathpoints.Select (t => t.gameObject.name)));
		Assert.Equal ("p2p1p0", string.Concat (paths [1].pathpoints.Select (t => t.gameObject.name)));
	}
}
