using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
	GameObject ui, nest;
	GameObject[] ev = new GameObject[5];
	TouchCamera cam;

	/// <summary>
	/// Builds T with its fields set by reflection. The ui and all five events start inactive, so a
	/// test can see which one the tutorial shows.
	/// </summary>
	T Tut<T> (string steps) where T : MonoBehaviour
	{
		ui = new GameObject ();
		ui.SetActive (false);
		nest = new GameObject ();
		for (int i = 0; i < 5; i++) {
			ev [i] = new GameObject ();
			ev [i].SetActive (false);
		}
		cam = World.Add<Camera> (new GameObject ()).gameObject.AddComponent<TouchCamera> ();
		System.Type list = typeof (T).GetField ("subTutorialList").FieldType;
		IList s = (IList)System.Activator.CreateInstance (list);
		foreach (char step in steps) {
			// 'A' becomes enum value 1 and any other character becomes 0, so "TTA" gives two 0
			// steps followed by one 1 step.
			s.Add (System.Enum.ToObject (list.GenericTypeArguments [0], step == 'A' ? 1 : 0));
		}
		T t = new GameObject ().AddComponent<T> ();
		foreach (var (f, v) in new (string, object)[] {
			("UICluster", ui), ("tutorialText", ui.AddComponent<Text> ()), ("subTutorialList", s), ("tutorialMessagesList", new List<string> { "a", "b" }),
			("enemyNest", nest), ("mainCameraHyperspaceAnimator", nest), ("touchCamera", cam),
			("gameEventsManager", World.Add<GameEventsManager> (new GameObject (), ("reservedEvents", ev.ToList ())))
		}) {
			// GetField gives null for fields T lacks, and those are skipped, so one list serves
			// every tutorial type.
			typeof (T).GetField (f, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue (t, v);
		}
		return t;
	}

	[Fact]
	public void TutorialPausesOnEachMessageUntilContinueAndEndsAfterItsAction ()
	{
		Engine.Reset ();
		WelcomeToTutorial t = Tut<WelcomeToTutorial> ("TTA");
		Text text = ui.GetComponent<Text> ();
		World.Run (0.1f);
		// A message step shows its text and pauses the game with timeScale 0.
		Assert.True (ui.activeSelf && text.text == "a" && Time.timeScale == 0);
		t.ContinueToNextSubtutorial ();
		Assert.True (!ui.activeSelf && Time.timeScale == 1);
		World.Run (0.1f);
		Assert.True (ui.activeSelf && text.text == "b" && Time.timeScale == 0);
		t.ContinueToNextSubtutorial ();
		// The action step keeps the tutorial running while the nest still exists.
		World.Run (1);
		Assert.True (t.enabled);
		Object.Destroy (nest);
		World.Run (0.1f);
		Assert.True (t.tutorialCompleted && !t.enabled);
	}

	[Fact]
	public void DropUnitsTutorialRevealsEventOneThenWaitsForTheNest ()
	{
		Engine.Reset ();
		DropUnitsTutorial t = Tut<DropUnitsTutorial> ("AA");
		World.Run (1);
		Assert.True (ev [1].activeSelf && t.enabled);
		Object.Destroy (nest);
		World.Run (0.1f);
		Assert.False (t.enabled);
	}

	[Fact]
	public void MoveToEnemySpawnTutorialRevealsEventThreeThenWaitsForTheNest ()
	{
		Engine.Reset ();
		MoveToEnemySpawnAndDestroyTutorial t = Tut<MoveToEnemySpawnAndDestroyTutorial> ("AA");
		World.Run (1);
		Assert.True (ev [3].activeSelf && t.enabled);
		Object.Destroy (nest);
		World.Run (0.1f);
		Assert.False (t.enabled);
	}

	[Fact]
	public void GroupUpTutorialRevealsEventFourAndEnds ()
	{
		Engine.Reset ();
		GroupUpAtTowerAndDefendAgainstMiniBossTutorial t = Tut<GroupUpAtTowerAndDefendAgainstMiniBossTutorial> ("A");
		World.Run (0.1f);
		Assert.True (ev [4].activeSelf && !t.enabled);
	}

	[Fact]
	public void EnemySpawnTutorialRevealsEventZeroThenWaitsForThePanButtonAndThePan ()
	{
		Engine.Reset ();
		EnemySpawnTutorial t = Tut<EnemySpawnTutorial> ("AAA");
		World.Run (0.1f);
		Assert.True (ev [0].activeSelf);
		// Hidden again to show that it stays hidden until the pan button is pressed.
		ev [0].SetActive (false);
		World.Run (1);
		Assert.False (ev [0].activeSelf);
		t.PressedPanToButton ();
		World.Run (1);
		Assert.True (ev [0].activeSelf && t.enabled);
		cam.panDone = true;
		World.Run (0.1f);
		Assert.False (t.enabled);
	}

	[Fact]
	public void TowerTutorialRevealsEventTwoThenWaitsForTheTowerButtonAndThePan ()
	{
		Engine.Reset ();
		TowerSpawnedTutorial t = Tut<TowerSpawnedTutorial> ("AAA");
		// A pan finished before the button press does not count. Only a pan finished after it ends
		// the tutorial.
		cam.panDone = true;
		World.Run (1);
		Assert.True (ev [2].activeSelf && t.enabled);
		cam.panDone = false;
		t.PressedTowerButton ();
		World.Run (1);
		Assert.True (t.enabled);
		cam.panDone = true;
		World.Run (0.1f);
		Assert.False (t.enabled);
	}

	[Fact]
	public void MovePlanetTutorialWaitsForThreeSecondsOfDragging ()
	{
		Engine.Reset ();
		MovePlanetTutorial t = Tut<MovePlanetTutorial> ("A");
		cam.ped = new PointerEventData ();
		// Four idle seconds add nothing. After 2.5 s of dragging it is still short of three
		// seconds; 3.5 s passes.
		World.Run (4);
		cam.ped.dragging = true;
		World.Run (2.5f);
		Assert.True (t.enabled);
		World.Run (1);
		Assert.False (t.enabled);
	}

	[Fact]
	public void ZoomTutorialWaitsForThreeSecondsOfZooming ()
	{
		Engine.Reset ();
		ZoomControlsTutorial t = Tut<ZoomControlsTutorial> ("A");
		void Zoom (int frames)
		{
			for (int i = 0; i < frames; i++) {
				// Alternating between 50 and 51 changes the field of view on every frame.
				cam.maincamera.fieldOfView = 50 + i % 2;
				Engine.Step (1 / 60f);
			}
		}
		// 150 frames at 1/60 s is 2.5 s. The idle second neither resets nor adds time, so 60 more
		// frames reach 3.5 s.
		World.Run (4);
		Zoom (150);
		World.Run (1);
		Assert.True (t.enabled);
		Zoom (60);
		Assert.False (t.enabled);
	}
}
