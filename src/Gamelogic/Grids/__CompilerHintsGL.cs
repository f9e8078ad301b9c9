/*
 * Repeats one grid and shape instantiation for each concrete cell type, once with pointy hex types
 * and once with flat hex types. Each method builds a one-by-one grid of cell arrays and stores a
 * one-element array in every cell. It then makes a shape info from a default rectangle and an
 * accept-all predicate. It returns whether the first cell's first element is null or a translated
 * shape is non-null. CallAll__ runs all ten methods in a fixed order and reports whether every one
 * returned true.
 */
using System.Linq;
using UnityEngine;

namespace Gamelogic.Grids
{
	public static class __CompilerHintsGL
	{
		public static bool __CompilerHint__PointyHex__TileCell()
		{
			// With width and height of one, the loop stores a fresh one-element array at each
			// point the grid enumerates, and every element starts as null.
			var gridType = new PointyHexGrid<TileCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new TileCell[1];
			}

			// default(IntRect) supplies the storage rectangle, and p => true accepts every point
			// in it.
			var shapeStorageInfo = new ShapeStorageInfo<PointyHexPoint>(default(IntRect), p => true);
			var shapeType = new PointyHexShapeInfo<TileCell>(shapeStorageInfo);

			// LINQ First throws InvalidOperationException if the grid enumerates no points.
			// Otherwise the left test is true whenever the grid hands back the array just stored,
			// and the right side is then never evaluated.
			return gridType[gridType.First()][0] == null || shapeType.Translate(PointyHexPoint.Zero) != null;
		}

		/// <summary>
		/// Same steps as the pointy TileCell method, with FlatHexGrid, FlatHexPoint and
		/// FlatHexShapeInfo in place of the pointy types.
		/// </summary>
		public static bool __CompilerHint__FlatHex__TileCell()
		{
			var gridType = new FlatHexGrid<TileCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new TileCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<FlatHexPoint>(default(IntRect), p => true);
			var shapeType = new FlatHexShapeInfo<TileCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(FlatHexPoint.Zero) != null;
		}

		/// <summary>
		/// Same pattern again, with SpriteCell as the cell type.
		/// </summary>
		public static bool __CompilerHint__PointyHex__SpriteCell()
		{
			var gridType = new PointyHexGrid<SpriteCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new SpriteCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<PointyHexPoint>(default(IntRect), p => true);
			var shapeType = new PointyHexShapeInfo<SpriteCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(PointyHexPoint.Zero) != null;
		}

		public static bool __CompilerHint__FlatHex__SpriteCell()
		{
			var gridType = new FlatHexGrid<SpriteCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new SpriteCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<FlatHexPoint>(default(IntRect), p => true);
			var shapeType = new FlatHexShapeInfo<SpriteCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(FlatHexPoint.Zero) != null;
		}

		/// <summary>
		/// Same pattern, with UVCell as the cell type.
		/// </summary>
		public static bool __CompilerHint__PointyHex__UVCell()
		{
			var gridType = new PointyHexGrid<UVCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new UVCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<PointyHexPoint>(default(IntRect), p => true);
			var shapeType = new PointyHexShapeInfo<UVCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(PointyHexPoint.Zero) != null;
		}

		public static bool __CompilerHint__FlatHex__UVCell()
		{
			var gridType = new FlatHexGrid<UVCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new UVCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<FlatHexPoint>(default(IntRect), p => true);
			var shapeType = new FlatHexShapeInfo<UVCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(FlatHexPoint.Zero) != null;
		}

		/// <summary>
		/// Same pattern, with TextureCell as the cell type.
		/// </summary>
		public static bool __CompilerHint__PointyHex__TextureCell()
		{
			var gridType = new PointyHexGrid<TextureCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new TextureCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<PointyHexPoint>(default(IntRect), p => true);
			var shapeType = new PointyHexShapeInfo<TextureCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(PointyHexPoint.Zero) != null;
		}

		public static bool __CompilerHint__FlatHex__TextureCell()
		{
			var gridType = new FlatHexGrid<TextureCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new TextureCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<FlatHexPoint>(default(IntRect), p => true);
			var shapeType = new FlatHexShapeInfo<TextureCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(FlatHexPoint.Zero) != null;
		}

		/// <summary>
		/// Same pattern, with MeshTileCell as the cell type.
		/// </summary>
		public static bool __CompilerHint__PointyHex__MeshTileCell()
		{
			var gridType = new PointyHexGrid<MeshTileCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new MeshTileCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<PointyHexPoint>(default(IntRect), p => true);
			var shapeType = new PointyHexShapeInfo<MeshTileCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(PointyHexPoint.Zero) != null;
		}

		public static bool __CompilerHint__FlatHex__MeshTileCell()
		{
			var gridType = new FlatHexGrid<MeshTileCell[]>(1, 1);

			foreach (var point in gridType)
			{
				gridType[point] = new MeshTileCell[1];
			}

			var shapeStorageInfo = new ShapeStorageInfo<FlatHexPoint>(default(IntRect), p => true);
			var shapeType = new FlatHexShapeInfo<MeshTileCell>(shapeStorageInfo);

			return gridType[gridType.First()][0] == null || shapeType.Translate(FlatHexPoint.Zero) != null;
		}

		/// <summary>
		/// Runs the methods pointy then flat for TileCell, SpriteCell, UVCell, TextureCell and
		/// MeshTileCell. It returns false as soon as one returns false, so the methods after it do
		/// not run.
		/// </summary>
		public static bool CallAll__()
		{

			if (!__CompilerHint__PointyHex__TileCell()) return false;
			if (!__CompilerHint__FlatHex__TileCell()) return false;
			if (!__CompilerHint__PointyHex__SpriteCell()) return false;
			if (!__CompilerHint__FlatHex__SpriteCell()) return false;
			if (!__CompilerHint__PointyHex__UVCell()) return false;
			if (!__CompilerHint__FlatHex__UVCell()) return false;
			if (!__CompilerHint__PointyHex__TextureCell()) return false;
			if (!__CompilerHint__FlatHex__TextureCell()) return false;
			if (!__CompilerHint__PointyHex__MeshTileCell()) return false;
			if (!__CompilerHint__FlatHex__MeshTileCell()) return false;

			// Reached only when all ten methods returned true.
			return true;
		}
	}
}
