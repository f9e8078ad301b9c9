/// <summary>
/// The planet's stats, which structures raise on their own cell and on the cells beside it.
/// </summary>
public enum Stat {
	POPULATION_DEFENSE,
	REPAIR_RATE
}
