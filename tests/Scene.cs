/*
 * Gives each test a fresh scene by clearing the Host, then making helpers that build the common
 * objects: health bodies, weapons, projectile templates, planets with grids and a game manager.
 * Objects go under the root by default, or under the prefabs object, which stays inactive so its
 * templates never run. Run activates the root and then steps Host frames of STEP seconds. Because
 * scene state is shared, the assembly attribute turns off parallel test runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a scene as Unity loads one: objects set up under an inactive root, prefabs under an object
/// that stays inactive. Run activates the root and lets the Unity stand-in run the frames.
/// </summary>
public abstract class SceneTest {

	/// <summary>
	/// One frame is 0.02 s, so one second is 50 frames.
	/// </summary>
	protected const float STEP = 0.02f;
	protected readonly GameObject root;
	protected readonly GameObject prefabs;

	protected SceneTest () {
		// Clearing first keeps objects and state from an earlier test out of this one.
		Host.Clear();
		root = new GameObject("Scene");
		root.SetActive(false);
		// The prefabs object is itself a child of the root, but deactivating it keeps its children
		// inactive even after Run activates the root.
		prefabs = Make("Prefabs");
		prefabs.SetActive(false);
	}

	protected GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject obj = new GameObject(name);
		// With no parent given, the object goes under the root, so it starts only when the scene
		// is activated.
		obj.transform.parent = (parent ?? root).transform;
		obj.transform.position = new Vector3(x, y, 0);
		return obj;
	}

	protected void Run (float seconds) {
		root.SetActive(true);
		// The frame count is seconds divided by STEP and rounded, so 0.22 gives 11 frames, and
		// anything under half a step runs none.
		for (int i = 0; i < System.Math.Round(seconds / STEP); i++) {
			Host.Frame(STEP);
		}
	}

	protected static int Count<T> () {
		// Unity's FindObjectsOfType returns only active objects, so templates under the prefabs
		// object are not counted.
		return GameObject.FindObjectsOfType(typeof(T)).Length;
	}

	protected Health Body (GameObject obj, Health.Owner owner, int maxHealth = 100) {
		// The collider lets projectiles and targeting detect the body.
		obj.AddComponent<Collider>();
		Health health = obj.AddComponent<Health>();
		health.owner = owner;
		health.maxHealth = maxHealth;
		// Every body gets the same tacticalValue of 10.
		health.tacticalValue = 10;
		return health;
	}

	protected Weapon Arm (GameObject obj, float range, GameObject ammo = null) {
		Weapon weapon = obj.AddComponent<Weapon>();
		weapon.range = range;
		// When ammo is null, the weapon is left with no projectile template.
		weapon.projectilePrefab = ammo;
		return weapon;
	}

	protected T Shot<T> (float speed) where T : Projectile {
		GameObject obj = Make(typeof(T).Name, prefabs);
		// A trigger collider plus a Rigidbody let the shot pass through bodies while still
		// detecting them.
		obj.AddComponent<Collider>().isTrigger = true;
		obj.AddComponent<Rigidbody>();
		T shot = obj.AddComponent<T>();
		shot.speed = speed;
		return shot;
	}

	protected Planet MakePlanet (int width, int height) {
		Planet planet = Make("Planet").AddComponent<Planet>();
		planet.populationValue = Make("Population").AddComponent<Text>();
		planet.moneyValue = Make("Money").AddComponent<Text>();
		planet.planetGrid = Make("Grid", planet.gameObject).AddComponent<PlanetGrid>();
		planet.planetGrid.width = width;
		planet.planetGrid.height = height;
		return planet;
	}

	/// <summary>Activates the scene, which builds the grid's cells, row by row.</summary>
	protected HexTileCell[] Cells (Planet planet) {
		root.SetActive(true);
		// The cells exist only after activation, which is why this reactivates the root before
		// reading them.
		return planet.planetGrid.GetComponentsInChildren<HexTileCell>();
	}

	protected GameManager MakeManager () {
		GameManager manager = Make("GameManager").AddComponent<GameManager>();
		// These three speeds bound the steps that the keypad keys move through.
		manager.gameSpeeds = new List<float> { 0.5f, 1.0f, 2.0f };
		manager.gameOverDialog = Make("Dialog", prefabs);
		// The dialog template's GameOver gets its own Text as title, which the tests read for the
		// ending.
		manager.gameOverDialog.AddComponent<GameOver>().title = manager.gameOverDialog.AddComponent<Text>();
		return manager;
	}
}
