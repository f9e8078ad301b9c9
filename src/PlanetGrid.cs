using UnityEngine;
using System.Collections.Generic;
using Gamelogic.Grids;

/// <summary>
/// The planet's hex grid: width by height cells, each a child object laid out by a pointy hex map.
/// </summary>
public class PlanetGrid : MonoBehaviour {

	public int width;
	public int height;
	public Vector2 cellSize = new Vector2(1.0f, 1.0f);

	private PointyHexGrid<HexTileCell> grid;

	// Cells are built in Awake, so they stand before any script's Start.
	void Awake () {
		grid = new PointyHexGrid<HexTileCell>(width, height);
		PointyHexMap map = new PointyHexMap(cellSize);
		foreach (PointyHexPoint point in grid) {
			GameObject obj = new GameObject("Cell " + point);
			obj.transform.parent = transform;
			Vector2 pos = map[point];
			obj.transform.localPosition = new Vector3(pos.x, pos.y, 0);
			HexTileCell cell = obj.AddComponent<HexTileCell>();
			cell.point = point;
			grid[point] = cell;
		}
	}

	public List<HexTileCell> GetNeighbors(HexTileCell cell) {
		List<HexTileCell> neighbors = new List<HexTileCell>();
		foreach (PointyHexPoint point in grid.GetNeighbors(cell.point)) {
			neighbors.Add(grid[point]);
		}
		return neighbors;
	}
}
