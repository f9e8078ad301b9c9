/*
 * Tracks the planet's population, money and placed structures. About once per TICK_SIZE seconds it
 * grows the population, adds income in proportion to the population, and sends Tick to every
 * structure. It also refreshes the two UI labels each frame and drops destroyed structures from
 * the list. GetStatValue adds a cell's base value, its own structure's local modifier, and its
 * neighbours' modifiers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Planet : MonoBehaviour {

	public const float TICK_SIZE = 1.0f;

	public PlanetGrid planetGrid;

	public float minGrowth = 0.001f;
	public float maxGrowth = 0.01f;

	public float maxPopulation;
	[SerializeField] private float population;
	public int money;
	public float moneyPerPop = 0.01f;

	public Text populationValue;
	public Text moneyValue;
	public int baseRepairRate;

	public List<Structure> structures = new List<Structure>();

	protected Planet() { }
	
	/// <summary>
	/// Get the singleton instance of the Planet in the scene. Allows easy access
	/// to Planet fields while keeping only 1 object active at a time.
	/// </summary>
	private static Planet _instance;
	public static Planet Instance {
		get {
			// Every access searches the whole scene twice; with more or fewer than one Planet it
			// only logs a warning and returns whichever one is found, or null.
			if (FindObjectsOfType(typeof(Planet)).Length != 1) {
				Debug.LogWarning("There should be exactly one object with a Planet component in the scene.");
			}
			
			_instance = (Planet) FindObjectOfType(typeof(Planet));
			return _instance;
		}
	}

	public float Population {
		get {
			return population;
		}
		set {
			population = value;
			// A negative value is clamped to zero and ends the game as a loss; GrowPopulation
			// writes the field directly and skips this check.
			if (population < 0f) {
				population = 0f;
				GameManager.Instance.GameOver();
			}
		}
	}
	
	public float PopulationPercent {
		get {
			if (maxPopulation > 0) {
				return population / maxPopulation;
			}
			return 0.0f;
		}
	}

	private float _tickCounter = 0.0f;

	void Awake() {
		// Keeps the divisor in GrowPopulation and PopulationPercent at least 1.
		if (maxPopulation < 1.0f) {
			maxPopulation = 1000.0f;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		_tickCounter += Time.deltaTime;
		if (_tickCounter >= TICK_SIZE) {
			Tick();
			// Setting the counter to zero drops any time past TICK_SIZE, so ticks come slightly
			// less often than once a second.
			_tickCounter = 0.0f;
		}

		populationValue.text = population.ToString("F0") + " M";
		moneyValue.text = "$" + money + " M";

		// Walking backwards lets RemoveAt run without skipping entries; destroyed structures
		// compare equal to null.
		for (int i = structures.Count - 1; i >= 0; i--) {
			if (structures[i] == null) {
				structures.RemoveAt(i);
			}
		}
	}

	public int GetStatValue(Stat stat, HexTileCell cell) {
		int value = 0;

		if (cell == null) {
			return 0;
		}
		// Only REPAIR_RATE starts from a base value; every other stat starts at zero.
		if (stat == Stat.REPAIR_RATE) {
			value = baseRepairRate;
		}

		if (cell.Structure != null) {
			value += cell.Structure.GetLocalStatModifier(stat);
		}
		// Example: a level 1 Bunker whose cell has two level 0 Bunker neighbours gets 5 + 3 + 3 =
		// 11 population defense.
		List<HexTileCell> neighbors = planetGrid.GetNeighbors(cell);
		foreach (HexTileCell c in neighbors) {
			if (c.Structure != null) {
				value += c.Structure.GetNeighborStatModifier(stat);
			}
		}

		return value;
	}

	public void AddStructure(Structure structure) {
		structures.Add(structure);	
	}

	private void Tick() {
		GrowPopulation();
		// Income is truncated; a population of 150 at 0.01 earns 1, not 1.5.
		money += (int) (population * moneyPerPop);
		foreach (Structure s in structures) {
			if (s != null) {
				s.SendMessage("Tick", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private void GrowPopulation() {
		// The rate slides from maxGrowth when empty to minGrowth at maxPopulation; with the
		// defaults, 500 of 1000 grows by 0.0055 times 500, which is 2.75. A population of zero
		// never grows.
		float growth = Mathf.Lerp(maxGrowth, minGrowth, (population / maxPopulation));
		population += growth * population;
	}
}
