/*
 * Exercises the planet economy, the stat and neighbour rules of the hex grid, enemy movement and
 * targeting, the defence targeting, the enemy waves, the game-over handling and the keyboard
 * controls. Each test builds a planet with MakePlanet, fills cells from Cells with structures, and
 * then runs frames and checks UI text, health, targets and counts. Host.Press and Host.Release
 * feed key input to the frames that follow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest {

	[Fact]
	public void PlanetTicksOnceASecond () {
		Planet planet = MakePlanet(2, 1);
		planet.Population = 100;
		planet.moneyPerPop = 0.1f;
		planet.baseRepairRate = 3;
		Structure kept = Make("Kept").AddComponent<EmptyStructure>();
		Health hull = Body(kept.gameObject, Health.Owner.Player);
		Structure lost = Make("Lost").AddComponent<EmptyStructure>();
		HexTileCell[] cells = Cells(planet);
		cells[0].Structure = kept;
		cells[1].Structure = lost;
		// After 0.5 s, no one-second tick has passed, and both assigned structures are listed.
		Run(0.5f);
		Assert.Equal(2, planet.structures.Count);

		hull.Damage(10);
		GameObject.Destroy(lost.gameObject);
		// The total time is now 1.1 s, so exactly one tick falls in this run.
		Run(0.6f);
		// 100 grows by Lerp(0.01, 0.001, 0.1) to 100.91, which earns 10; the tick repairs 3.
		Assert.Equal(("101 M", "$10 M"), (planet.populationValue.text, planet.moneyValue.text));
		// The damage of 10 left 90, and one tick's repair rate of 3 gives 93.
		Assert.Equal(93, hull.CurrentHealth);
		// The destroyed structure is dropped from the planet's list.
		Assert.Equal(new[] { kept }, planet.structures);
	}

	[Fact]
	public void StatsSumTheCellsOwnModifierAndItsNeighbours () {
		Planet planet = MakePlanet(3, 3);
		planet.baseRepairRate = 2;
		HexTileCell[] cells = Cells(planet);
		// On a 3 by 3 grid filled row by row, cell 4 is the centre and cell 5 is its right-hand
		// neighbour.
		cells[4].Structure = Make("Bunker").AddComponent<Bunker>();
		Bunker second = Make("Bunker 2").AddComponent<Bunker>();
		second.level = 2;
		cells[5].Structure = second;

		// Assigning a structure to a cell sets the structure's own cell back-reference.
		Assert.Same(cells[5], second.cell);
		// The own Bunker gives 5, and the level 2 neighbour adds the other 5.
		Assert.Equal(10, planet.GetStatValue(Stat.POPULATION_DEFENSE, cells[4]));
		// Bunkers add nothing to repair rate, so only the planet's base of 2 remains.
		Assert.Equal(2, planet.GetStatValue(Stat.REPAIR_RATE, cells[4]));
		// A null cell yields 0 rather than failing.
		Assert.Equal(0, planet.GetStatValue(Stat.POPULATION_DEFENSE, null));
	}

	[Fact]
	public void TheGridGivesAnInnerCellSixNeighboursAndACornerFewer () {
		Planet planet = MakePlanet(3, 3);
		HexTileCell[] cells = Cells(planet);
		foreach (HexTileCell cell in cells) {
			cell.Structure = Make("Bunker").AddComponent<Bunker>();
		}
		// A level 1 Bunker gives 5 on its own cell and 4 to each neighbour.
		Assert.Equal(5 + 6 * 4, planet.GetStatValue(Stat.POPULATION_DEFENSE, cells[4]));
		// Cell 0 is a corner with only two neighbours in the grid.
		Assert.Equal(5 + 2 * 4, planet.GetStatValue(Stat.POPULATION_DEFENSE, cells[0]));
	}

	[Fact]
	public void EnemyDescendsStopsAndTargetsTheBestStructureInRange () {
		Planet planet = MakePlanet(4, 1);
		planet.planetGrid.cellSize = new Vector2(2, 2);
		Structure[] structures = { Make("Bunker").AddComponent<Bunker>(), Make("Guarded").AddComponent<EmptyStructure>(),
			Make("Near").AddComponent<EmptyStructure>(), Make("Far").AddComponent<EmptyStructure>() };
		HexTileCell[] cells = Cells(planet);
		for (int i = 0; i < structures.Length; i++) {
			Body(structures[i].gameObject, Health.Owner.Player);
			cells[i].Structure = structures[i];
		}
		// The enemy starts at (2, 12), above the row of four cells 2 units wide.
		Enemy enemy = Make("Enemy", null, 2, 12).AddComponent<Enemy>();
		enemy.startSpeed = 2;
		enemy.slowRange = 10;
		Weapon weapon = Arm(enemy.gameObject, 50);

		Run(0.5f);
		// Descending at a startSpeed of 2 for 0.5 s takes the enemy from y = 12 down to y = 11.
		Assert.Equal(11, enemy.transform.position.y, 2);
		// No target is chosen within the first half second, even though everything is inside the
		// weapon's range of 50.
		Assert.Null(weapon.currentTarget);
		// Above Guarded, whose Bunker neighbour divides its score by 5, Near scores best; Far is
		// farther.
		Run(1.0f);
		Assert.Same(structures[2].gameObject, weapon.currentTarget);

		Run(15);
		float y = enemy.transform.position.y;
		// After the long run, the enemy has stopped moving, somewhere below y = 8.
		Assert.True(enemy.currentSpeed == 0 && y < 8);
		weapon.range = 1;
		Run(1.1f);
		Assert.Equal(y, enemy.transform.position.y);
		// With the range cut to 1, the enemy stays put, and its target is dropped.
		Assert.True(weapon.currentTarget == null);
	}

	[Fact]
	public void DefencesTargetAnEnemyInRangeAndNotTheirOwnSide () {
		Planet planet = MakePlanet(3, 1);
		Structure[] structures = { Make("Ion").AddComponent<IonCannon>(), Make("Missiles").AddComponent<MissileComplex>(), Make("Bunker").AddComponent<Bunker>() };
		Weapon[] weapons = { Arm(structures[0].gameObject, 10), Arm(structures[1].gameObject, 10) };
		HexTileCell[] cells = Cells(planet);
		for (int i = 0; i < structures.Length; i++) {
			Body(structures[i].gameObject, Health.Owner.Player);
			cells[i].Structure = structures[i];
		}
		Run(0.1f);
		// With only the player's own structures present, neither weapon picks a target.
		Assert.All(weapons, w => Assert.True(w.currentTarget == null));

		GameObject enemy = Make("Enemy", null, 1, 5);
		enemy.AddComponent<Enemy>();
		Body(enemy, Health.Owner.Enemy);
		Run(0.1f);
		// An enemy at (1, 5) lies within range 10 of both armed structures, so each targets it.
		Assert.All(weapons, w => Assert.Same(enemy, w.currentTarget));
	}

	[Fact]
	public void WavesSpawnAfterTheirDelayAndTheLastEnemyGoneIsVictory () {
		Planet planet = MakePlanet(1, 1);
		MakeManager();
		GameObject prefab = Make("Enemy", prefabs);
		prefab.AddComponent<Enemy>();
		Body(prefab, Health.Owner.Enemy);
		EnemyManager enemies = Make("Enemies", null, 0, 20).AddComponent<EnemyManager>();
		enemies.spread = new Vector2(3, 1);
		enemies.waves.Add(new EnemyWave { enemy = prefab, count = 2, delay = 1 });
		enemies.waves.Add(new EnemyWave { enemy = prefab, count = 1, delay = 1 });

		Run(0.9f);
		// The template Enemy sits under the inactive prefabs object, so nothing counts before the
		// 1 s delay.
		Assert.Equal(0, Count<Enemy>());
		Run(0.6f);
		// By 1.5 s the first wave of 2 has spawned.
		Assert.Equal(2, Count<Enemy>());
		Run(1.0f);
		// The spawned enemies are expected to be children of the manager.
		Health[] spawned = enemies.GetComponentsInChildren<Health>();
		Assert.Equal(3, spawned.Length);
		// Each spawn lies within the spread (3, 1) around the manager at (0, 20).
		Assert.All(spawned, h => Assert.True(System.Math.Abs(h.transform.position.x) <= 3 && System.Math.Abs(h.transform.position.y - 20) <= 1));
		Assert.NotEqual(spawned[0].transform.position, spawned[1].transform.position);
		Assert.Equal(0, Count<GameOver>());

		foreach (Health h in spawned) {
			h.Damage(1000);
		}
		Run(0.1f);
		Assert.Equal("Victory!", ((GameOver) GameObject.FindObjectOfType(typeof(GameOver))).title.text);
		// Victory also deactivates the planet grid.
		Assert.False(planet.planetGrid.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EscapeOrPopulationBelowZeroEndsTheGameOnce (bool escape) {
		Planet planet = MakePlanet(1, 1);
		MakeManager();
		Run(STEP);
		if (escape) {
			Host.Press(KeyCode.Escape);
		}
		else {
			planet.Population = -1;
		}
		Run(STEP);
		Assert.Equal("Game Over", ((GameOver) GameObject.FindObjectOfType(typeof(GameOver))).title.text);

		Host.Press(KeyCode.Escape);
		planet.Population = -1;
		Run(STEP);
		// A second escape press and a second negative population do not open another dialog.
		Assert.Single(GameObject.FindObjectsOfType(typeof(GameOver)));
	}

	[Fact]
	public void KeysStepTheGameSpeedAndAddMoneyAndPopulation () {
		Planet planet = MakePlanet(1, 1);
		planet.Population = 10;
		MakeManager();
		Run(STEP);
		KeyCode[] keys = { KeyCode.KeypadPlus, KeyCode.KeypadPlus, KeyCode.KeypadMinus, KeyCode.KeypadMinus, KeyCode.KeypadMinus };
		// Each key is pressed for one frame and then released, so each press steps the speed only
		// once.
		float[] scales = keys.Select(key => {
			Host.Press(key);
			Run(STEP);
			Host.Release(key);
			return Time.timeScale;
		}).ToArray();
		// Starting from 1.0, the speed steps through the speed list and stops at both ends, 2.0
		// and 0.5.
		Assert.Equal(new[] { 2.0f, 2.0f, 1.0f, 0.5f, 0.5f }, scales);

		Host.Press(KeyCode.Alpha4);
		Host.Press(KeyCode.Alpha3);
		Run(STEP);
		// Pressed together, the two keys add 100 money and raise the population from 10 to 110.
		Assert.Equal((100, 110.0f), (planet.money, planet.Population));
	}
}
