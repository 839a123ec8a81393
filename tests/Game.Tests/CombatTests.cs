/*
 * Two opposed units about 6.3 apart on the planet must lock onto each other within a second; by
 * six seconds the enemy's root object is gone and the damaged player holds no target.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
	[Fact]
	public void UnitsInRangeFightUntilTheWeakerIsKilled ()
	{
		World.Planet ();
		BasicUnit player = World.Unit (BasicUnit.type.player, new Vector3 (0, 10, 0), health: 30);
		BasicUnit enemy = World.Unit (BasicUnit.type.enemy, new Vector3 (6, 8, 0), health: 9, shield: 4);
		GameObject enemyRoot = enemy.transform.root.gameObject;
		World.Run (1);
		Assert.True (player.hastarget () && enemy.hastarget ());
		World.Run (5);
		Assert.True (enemyRoot == null);
		Assert.True (player != null && player.health < 30);
		Assert.False (player.hastarget ());
	}
}
