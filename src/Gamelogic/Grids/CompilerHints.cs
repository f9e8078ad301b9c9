/*
 * Exercises pointy and flat hex grids and shape infos that are generic over an empty placeholder
 * cell type. Each method fills a one-by-one grid with one-element arrays, then returns a boolean
 * built from a cell read and a shape translation.
 */
using System.Linq;
using UnityEngine;

namespace Gamelogic.Grids
{
	public class __CellType {}

	public static class __CompilerHints
	{
		public static bool __CompilerHint__PointyHex()
		{
			var gridType = new PointyHexGrid<__CellType[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new __CellType[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<PointyHexPoint>(default(IntRect), p => true);
			var shapeType = new PointyHexShapeInfo<__CellType>(shapeStorageInfo);

			// New arrays hold null, so when the grid returns the stored array the left test is
			// true and || skips Translate.
			return gridType[gridType.First()][0] == null || shapeType.Translate(PointyHexPoint.Zero) != null;
		}

		public static bool __CompilerHint__FlatHex()
		{
			var gridType = new FlatHexGrid<__CellType[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new __CellType[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<FlatHexPoint>(default(IntRect), p => true);
			var shapeType = new FlatHexShapeInfo<__CellType>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(FlatHexPoint.Zero) != null;
		}
	}
}
