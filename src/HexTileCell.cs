using Gamelogic.Grids;

/// <summary>
/// One cell of the planet's hex grid, and the structure that stands on it.
/// </summary>
public class HexTileCell : TileCell {

	public PointyHexPoint point;

	private Structure structure;

	/// <summary>
	/// Placing a structure here moves it onto this cell and makes this its cell.
	/// </summary>
	public Structure Structure {
		get {
			return structure;
		}
		set {
			structure = value;
			if (value != null) {
				value.cell = this;
				value.transform.position = transform.position;
			}
		}
	}
}
