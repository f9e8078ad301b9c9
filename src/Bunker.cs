/*
 * Adds population defense of level times 2 plus 3 to its own cell and level plus 3 to each
 * neighbouring cell.
 */
using UnityEngine;

public class Bunker : Structure {

	public override int GetLocalStatModifier(Stat stat) {
		switch (stat) {
		case Stat.POPULATION_DEFENSE: {
			return (level * 2) + 3;
		}
		}

		return 0;
	}

	public override int GetNeighborStatModifier(Stat stat) {
		switch (stat) {
		case Stat.POPULATION_DEFENSE: {
			return level + 3;
		}
		}
		
		return 0;
	}
}
