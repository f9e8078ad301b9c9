// Does Unity's part for the game: builds the scene as a scene loads (set up under an inactive root,
// then activated) and runs its frames through the Unity stand-in. Each argument KEY@SECONDS presses
// that key at that simulated time, e.g. Escape@5.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	const int FPS = 60;
	const int MAX_SECONDS = 180;

	static GameObject Make (GameObject parent, string name, float x = 0, float y = 0) {
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		obj.transform.position = new Vector3(x, y, 0);
		return obj;
	}

	static Health Body (GameObject obj, Health.Owner owner, int maxHealth, float tacticalValue, float radius) {
		obj.AddComponent<Collider>().radius = radius;
		Health health = obj.AddComponent<Health>();
		health.owner = owner;
		health.maxHealth = maxHealth;
		health.tacticalValue = tacticalValue;
		return health;
	}

	static void Arm (GameObject obj, GameObject ammo, float range, float salvoRate, int salvoSize, int damage) {
		Weapon weapon = obj.AddComponent<Weapon>();
		weapon.projectilePrefab = ammo;
		weapon.range = range;
		weapon.salvoRate = salvoRate;
		weapon.salvoSize = salvoSize;
		weapon.shotDelay = 0.3f;
		weapon.damage = damage;
	}

	static T Shot<T> (GameObject prefabs, string name, float speed, GameObject explosion) where T : Projectile {
		GameObject obj = Make(prefabs, name);
		Collider collider = obj.AddComponent<Collider>();
		collider.isTrigger = true;
		collider.radius = 0.3f;
		obj.AddComponent<Rigidbody>();
		T shot = obj.AddComponent<T>();
		shot.speed = speed;
		shot.explosionPrefab = explosion;
		return shot;
	}

	public static void Main (string[] args) {
		GameObject scene = new GameObject("Scene");
		scene.SetActive(false);
		GameObject prefabs = Make(scene, "Prefabs");
		prefabs.SetActive(false);

		GameObject explosion = Make(prefabs, "Explosion");
		explosion.AddComponent<Explosion>();
		explosion.AddComponent<Light>();
		explosion.AddComponent<ProFlare>();
		explosion.AddComponent<Rigidbody>();
		ParticleSystem sparks = explosion.AddComponent<ParticleSystem>();
		sparks.loop = false;
		sparks.duration = 0.2f;
		sparks.emissionRate = 50;
		sparks.startLifetime = 0.5f;

		GameObject bolt = Shot<Projectile>(prefabs, "Bolt", 20, explosion).gameObject;
		Missile missile = Shot<Missile>(prefabs, "Missile", 12, explosion);
		missile.turnRate = 180;
		missile.maxRange = 40;

		GameObject enemy = Make(prefabs, "Enemy");
		Enemy e = enemy.AddComponent<Enemy>();
		e.startSpeed = 3;
		e.slowRange = 10;
		Arm(enemy, bolt, 12, 0.5f, 1, 5);
		Health enemyHealth = Body(enemy, Health.Owner.Enemy, 30, 5, 1);
		enemyHealth.deathPrefab = explosion;
		HullBurn burn = enemy.AddComponent<HullBurn>();
		burn.health = enemyHealth;
		burn.burnAt = 0.5f;
		burn.emitter = Make(enemy, "Fire");
		burn.emitter.AddComponent<ParticleSystem>();

		GameObject dialog = Make(prefabs, "GameOver");
		dialog.AddComponent<GameOver>().title = dialog.AddComponent<Text>();

		Planet planet = Make(scene, "Planet").AddComponent<Planet>();
		planet.Population = 100;
		planet.maxPopulation = 1000;
		planet.baseRepairRate = 1;
		planet.populationValue = Make(scene, "Population").AddComponent<Text>();
		planet.moneyValue = Make(scene, "Money").AddComponent<Text>();
		planet.planetGrid = Make(planet.gameObject, "Grid", -4.5f).AddComponent<PlanetGrid>();
		planet.planetGrid.width = 4;
		planet.planetGrid.height = 1;
		planet.planetGrid.cellSize = new Vector2(3, 3);
		Make(planet.gameObject, "Clouds").AddComponent<Rotate>().period = 60;

		List<Structure> structures = new List<Structure>();
		structures.Add(Make(scene, "Bunker").AddComponent<Bunker>());
		structures.Add(Make(scene, "Empty").AddComponent<EmptyStructure>());
		structures.Add(Make(scene, "IonCannon").AddComponent<IonCannon>());
		Arm(structures[2].gameObject, bolt, 15, 1, 1, 10);
		structures.Add(Make(scene, "MissileComplex").AddComponent<MissileComplex>());
		Arm(structures[3].gameObject, missile.gameObject, 15, 0.5f, 2, 15);
		foreach (Structure s in structures) {
			Body(s.gameObject, Health.Owner.Player, 100, 10, 1);
		}

		GameManager manager = Make(scene, "GameManager").AddComponent<GameManager>();
		manager.gameSpeeds = new List<float> { 0.5f, 1.0f, 2.0f, 4.0f };
		manager.gameOverDialog = dialog;

		EnemyManager enemies = Make(scene, "Enemies", 0, 20).AddComponent<EnemyManager>();
		enemies.spread = new Vector2(8, 2);
		enemies.waves.Add(new EnemyWave { enemy = enemy, count = 2, delay = 2 });
		enemies.waves.Add(new EnemyWave { enemy = enemy, count = 3, delay = 10 });

		scene.SetActive(true);
		HexTileCell[] cells = planet.planetGrid.GetComponentsInChildren<HexTileCell>();
		for (int i = 0; i < structures.Count; i++) {
			cells[i].Structure = structures[i];
		}

		List<(KeyCode key, float at)> keys = args.Select(a => a.Split('@')).Select(a => (System.Enum.Parse<KeyCode>(a[0]), float.Parse(a[1], CultureInfo.InvariantCulture))).ToList();
		for (int frame = 0; frame < MAX_SECONDS * FPS; frame++) {
			List<KeyCode> pressed = keys.Where(k => k.at * FPS >= frame && k.at * FPS < frame + 1).Select(k => k.key).ToList();
			pressed.ForEach(Host.Press);
			Host.Frame(1.0f / FPS);
			pressed.ForEach(Host.Release);

			GameOver over = (GameOver) GameObject.FindObjectOfType(typeof(GameOver));
			if (over != null) {
				System.Console.WriteLine(over.title.text + " at " + ((frame + 1) / (float) FPS).ToString("F1", CultureInfo.InvariantCulture) + " s");
				return;
			}
			if ((frame + 1) % FPS == 0) {
				System.Console.WriteLine(string.Format("{0,3} s  population {1,-8} money {2,-8} enemies {3}  structures {4} (health {5})",
					(frame + 1) / FPS, planet.populationValue.text, planet.moneyValue.text, GameObject.FindObjectsOfType(typeof(Enemy)).Length,
					planet.structures.Count, string.Join(" ", planet.structures.Select(s => s.GetComponent<Health>().CurrentHealth))));
			}
		}
		System.Console.WriteLine("No outcome after " + MAX_SECONDS + " s");
	}
}
