using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UnitTests
{
	/// <summary>
	/// Units are moved or checked for destruction through their root object.
	/// </summary>
	static GameObject Root (BasicUnit bu) { return bu.transform.root.gameObject; }

	[Fact]
	public void HitsTakeTheShieldFirstPulseTheColourAndTheShieldRegeneratesUpToItsCap ()
	{
		World.Planet ();
		BasicUnit bu = World.Unit (BasicUnit.type.enemy, new Vector3 (0, 10, 0), health: 10, shield: 4);
		bu.regenamount = 3;
		bu.regenrate = 1;
		bu.hitcolor = Color.magenta;
		Engine.Step (0.02f);
		Material m = bu.GetComponent<MeshRenderer> ().material;
		// The shield of 4 absorbs all 3. The next hit takes the last 1 and health loses 2, leaving
		// 0 and 8.
		bu.takedamage (3);
		Assert.Equal ((1, 10), (bu.sheild, bu.health));
		// The hit colour appears at once and returns to white after the next step.
		Assert.Equal (Color.magenta, m.color);
		bu.takedamage (3);
		Assert.Equal ((0, 8), (bu.sheild, bu.health));
		Engine.Step (0.02f);
		Assert.Equal (Color.white, m.color);
		// A regen of 3 per second takes the shield from 0 to 3, then stops at its cap of 4 instead
		// of reaching 6.
		World.Run (1);
		Assert.Equal (3, bu.sheild);
		World.Run (1);
		Assert.Equal (4, bu.sheild);
	}

	[Fact]
	public void ATargetOutOfRangeIsDropped ()
	{
		World.Planet ();
		BasicUnit player = World.Unit (BasicUnit.type.player, new Vector3 (0, 10, 0));
		// The enemy starts about 6.3 from the player. After the move it is 20 away, so the target
		// is dropped.
		BasicUnit enemy = World.Unit (BasicUnit.type.enemy, new Vector3 (6, 8, 0));
		World.Run (0.1f);
		Assert.True (player.hastarget ());
		Root (enemy).transform.position = new Vector3 (0, -10, 0);
		Engine.Step (0.02f);
		Assert.False (player.hastarget ());
	}

	[Fact]
	public void AUnitWithoutAnAnimatorIsKilledAtHealthZeroAndTheLastEnemyWins ()
	{
		World.Planet ();
		// The Light marks the spawned wreck so FindObjectOfType can find it.
		GameObject wreck = Engine.Prefab (World.Make ("wreck", Vector3.zero));
		wreck.AddComponent<Light> ();
		BasicUnit bu = World.Unit (BasicUnit.type.enemy, new Vector3 (0, 10, 0), health: 0);
		bu.deathspawn = wreck;
		GameObject root = Root (bu);
		// With only one enemy left, this death ends the game.
		World.Set (EnemySpawnManager.Instance (), "enemycount", 1);
		Engine.Step (0.02f);
		Assert.True (root == null);
		Assert.True (SoundCtrl.Instance ().source.isPlaying);
		Assert.NotNull (Object.FindObjectOfType<Light> ());
		Assert.True (WinLose.Instance ().isgamedone ());
	}

	[Fact]
	public void AUnitWithAnAnimatorDiesWhenItsDeathStateExits ()
	{
		World.Planet ();
		BasicUnit bu = World.Unit (BasicUnit.type.player, new Vector3 (0, 10, 0), health: 0);
		Animator anim = bu.gameObject.AddComponent<Animator> ();
		GameObject root = Root (bu);
		World.Run (0.1f);
		// With an Animator, health 0 only sets "Dead". The root is destroyed when the death state
		// exits.
		Assert.True (anim.GetBool ("Dead"));
		Assert.True (root != null);
		new DeathAnim ().OnStateExit (anim, default, 0);
		Engine.Step (0.02f);
		Assert.True (root == null);
	}

	[Fact]
	public void BarsShowTheHealthAndShieldLeft ()
	{
		World.Planet ();
		BasicUnit bu = World.Unit (BasicUnit.type.player, new Vector3 (0, 10, 0), health: 40, shield: 8);
		GameObject b = bu.gameObject;
		Transform bar = new GameObject ().transform;
		World.Add<HealthBar> (b, ("bar", bar));
		Image ui = new GameObject ().AddComponent<Image> ();
		World.Add<HealthBarUI> (ui.gameObject, ("bu", bu));
		Image tower = new GameObject ().AddComponent<Image> ();
		World.Add<Tower> (b, ("towerHealthBarImage", tower));
		Image health = new GameObject ().AddComponent<Image> ();
		Image shield = World.Make ("shield", Vector3.zero, 0, health.transform).AddComponent<Image> ();
		GameObject rim = new GameObject ();
		rim.AddComponent<MeshRenderer> ().material.SetColor ("_RimColor", Color.magenta);
		LineRenderer lr = b.AddComponent<LineRenderer> ();
		World.Add<UiEffects> (b, ("uiImage", health), ("sheildobj", rim));
		Engine.Step (0.02f);
		bu.health = 10;
		bu.sheild = 4;
		Engine.Step (0.02f);
		// Fractions are measured against the starting 40 and 8: 10/40 = 0.25 and 4/8 = 0.5.
		Assert.Equal (0.25f, bar.localScale.x);
		Assert.Equal (0.25f, ui.fillAmount);
		Assert.Equal (0.25f, tower.fillAmount);
		Assert.Equal (0.25f, health.fillAmount);
		Assert.Equal (0.5f, shield.fillAmount);
		// The rim colour scales with the shield fraction: magenta (1,0,1) times 0.5.
		Assert.Equal (new Color (0.5f, 0, 0.5f), rim.GetComponent<MeshRenderer> ().material.GetColor ("_RimColor"));
		Assert.True (lr.GetPosition (1) == new Vector3 (0, 500, 0));
	}

	[Fact]
	public void AnAuraBuffsThePlayerUnitsInsideIt ()
	{
		World.Planet ();
		GameObject aura = World.Make ("aura", new Vector3 (0, 10, 0));
		aura.AddComponent<SphereCollider> ().radius = 8;
		aura.GetComponent<SphereCollider> ().isTrigger = true;
		World.Add<Aura> (aura, ("damageincrease", 2), ("ratedecrease", 1f), ("regenincrease", 1));
		BasicUnit OneCollider (BasicUnit.type t, Vector3 at)
		{
			BasicUnit u = World.Unit (t, at, 1000);
			// Removing the SphereCollider leaves each unit one collider to meet the aura's
			// trigger.
			Object.Destroy (u.GetComponent<SphereCollider> ());
			return u;
		}
		BasicUnit leaver = OneCollider (BasicUnit.type.player, new Vector3 (0, 10, 0));
		BasicUnit stayer = OneCollider (BasicUnit.type.player, new Vector3 (0, -10, 0));
		BasicUnit enemy = OneCollider (BasicUnit.type.enemy, new Vector3 (6, 8, 0));
		World.Run (0.1f);
		// Radius 8 covers the leaver and the enemy (about 6.3 away), but only players gain: damage
		// 3+2, rate 100−1, regen 0+1.
		Assert.Equal ((5, 99f, 1), (leaver.autodamage, leaver.regenrate, leaver.regenamount));
		Assert.Equal (3, enemy.autodamage);
		// (-6,8,0) lies inside the radius and (0,-10,0), 20 away, lies outside. Leaving undoes the
		// buff.
		Root (stayer).transform.position = new Vector3 (-6, 8, 0);
		Root (leaver).transform.position = new Vector3 (0, -10, 0);
		World.Run (0.1f);
		Assert.Equal ((3, 100f, 0), (leaver.autodamage, leaver.regenrate, leaver.regenamount));
		Assert.Equal (5, stayer.autodamage);
		// Destroying the aura removes the buff from units still inside it.
		Object.Destroy (aura);
		World.Run (0.1f);
		Assert.Equal ((3, 100f, 0), (stayer.autodamage, stayer.regenrate, stayer.regenamount));
	}

	[Fact]
	public void SniperHitsAtMostFourEnemiesInRangeAndLaserHitsEnemiesAhead ()
	{
		World.Planet ();
		Vector3 front = new Vector3 (0, 0, 10);
		BasicUnit player = World.Unit (BasicUnit.type.player, front);
		BasicUnit behind = World.Unit (BasicUnit.type.enemy, -front);
		BasicUnit[] near = Enumerable.Range (0, 5).Select (i => World.Unit (BasicUnit.type.enemy, front)).ToArray ();
		GameObject s = World.Make ("sniper", front);
		Animator anim = s.AddComponent<Animator> ();
		SniperAbility sniper = World.Add<SniperAbility> (s, ("range", 5f), ("damage", 4));
		LaserAbility laser = World.Add<LaserAbility> (new GameObject (), ("castradius", 1f), ("castdistance", 20f), ("damage", 1));
		World.Run (0.1f);
		sniper.activateAbility ();
		Assert.True (anim.GetBool ("Ability"));
		laser.activateAbility ();
		// The laser hits all five for 1 and the sniper hits four of them for 4, so 10−1−4 = 5 and
		// the fifth keeps 9. Neither ability needs a step first.
		Assert.Equal (new[] { 5, 5, 5, 5, 9 }, near.Select (u => u.health).OrderBy (h => h));
		Assert.Equal ((10, 10), (player.health, behind.health));
	}
}
