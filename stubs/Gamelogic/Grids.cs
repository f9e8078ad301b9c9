// A small replacement for the parts of the Gamelogic.Grids hex-grid library that this game uses (not
// the library's code): hex points and grids, shapes, cell kinds and the pointy hex map.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gamelogic.Grids
{
	public interface IGridPoint<TPoint> : IEquatable<TPoint> where TPoint : IGridPoint<TPoint>
	{
		int X { get; }
		int Y { get; }
		TPoint Translate(int dx, int dy);
		IEnumerable<TPoint> GetNeighbors();
	}

	/// <summary>
	/// A hex in axial coordinates: X along a row, Y up the rows, each row half a hex to the right.
	/// </summary>
	public readonly record struct PointyHexPoint(int X, int Y) : IGridPoint<PointyHexPoint>
	{
		public static readonly PointyHexPoint Zero = new PointyHexPoint(0, 0);
		private static readonly PointyHexPoint[] Directions = { new(1, 0), new(0, 1), new(-1, 1), new(-1, 0), new(0, -1), new(1, -1) };

		public PointyHexPoint Translate(int dx, int dy)
		{
			return new PointyHexPoint(X + dx, Y + dy);
		}

		public IEnumerable<PointyHexPoint> GetNeighbors()
		{
			PointyHexPoint p = this;
			return Directions.Select(d => p.Translate(d.X, d.Y));
		}
	}

	/// <summary>
	/// A hex in axial coordinates: X along the columns, Y up a column, each column half a hex higher.
	/// </summary>
	public readonly record struct FlatHexPoint(int X, int Y) : IGridPoint<FlatHexPoint>
	{
		public static readonly FlatHexPoint Zero = new FlatHexPoint(0, 0);
		private static readonly FlatHexPoint[] Directions = { new(1, 0), new(1, 1), new(0, 1), new(-1, 0), new(-1, -1), new(0, -1) };

		public FlatHexPoint Translate(int dx, int dy)
		{
			return new FlatHexPoint(X + dx, Y + dy);
		}

		public IEnumerable<FlatHexPoint> GetNeighbors()
		{
			FlatHexPoint p = this;
			return Directions.Select(d => p.Translate(d.X, d.Y));
		}
	}

	public readonly record struct SplicedPoint<TBasePoint>(TBasePoint BasePoint, int I);

	public readonly record struct IntRect(int X, int Y, int Width, int Height);

	/// <summary>
	/// The points X from 0 to width and Y from 0 to height, each with a cell.
	/// </summary>
	public class HexGrid<TCell, TPoint> : IEnumerable<TPoint> where TPoint : struct, IGridPoint<TPoint>
	{
		private readonly TCell[,] cells;

		public HexGrid(int width, int height)
		{
			cells = new TCell[width, height];
		}

		public TCell this[TPoint point]
		{
			get { return cells[point.X, point.Y]; }
			set { cells[point.X, point.Y] = value; }
		}

		public bool Contains(TPoint point)
		{
			return point.X >= 0 && point.Y >= 0 && point.X < cells.GetLength(0) && point.Y < cells.GetLength(1);
		}

		public IEnumerable<TPoint> GetNeighbors(TPoint point)
		{
			return point.GetNeighbors().Where(Contains);
		}

		public IEnumerator<TPoint> GetEnumerator()
		{
			for (int y = 0; y < cells.GetLength(1); y++)
			{
				for (int x = 0; x < cells.GetLength(0); x++)
				{
					yield return default(TPoint).Translate(x, y);
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class PointyHexGrid<TCell> : HexGrid<TCell, PointyHexPoint>
	{
		public PointyHexGrid(int width, int height) : base(width, height) {}
	}

	public class FlatHexGrid<TCell> : HexGrid<TCell, FlatHexPoint>
	{
		public FlatHexGrid(int width, int height) : base(width, height) {}
	}

	/// <summary>
	/// The rectangle that holds a shape, and which of its points belong to the shape.
	/// </summary>
	public class ShapeStorageInfo<TPoint> where TPoint : IGridPoint<TPoint>
	{
		public readonly IntRect StorageRect;
		public readonly Func<TPoint, bool> Contains;

		public ShapeStorageInfo(IntRect storageRect, Func<TPoint, bool> contains)
		{
			StorageRect = storageRect;
			Contains = contains;
		}

		public ShapeStorageInfo<TPoint> Translate(TPoint offset)
		{
			IntRect r = StorageRect;
			return new ShapeStorageInfo<TPoint>(new IntRect(r.X + offset.X, r.Y + offset.Y, r.Width, r.Height), p => Contains(p.Translate(-offset.X, -offset.Y)));
		}
	}

	/// <summary>
	/// A shape of a grid whose cells are of type TCell.
	/// </summary>
	public class ShapeInfo<TCell, TPoint> where TPoint : IGridPoint<TPoint>
	{
		public readonly ShapeStorageInfo<TPoint> Info;

		public ShapeInfo(ShapeStorageInfo<TPoint> info)
		{
			Info = info;
		}

		public ShapeInfo<TCell, TPoint> Translate(TPoint offset)
		{
			return new ShapeInfo<TCell, TPoint>(Info.Translate(offset));
		}
	}

	public class PointyHexShapeInfo<TCell> : ShapeInfo<TCell, PointyHexPoint>
	{
		public PointyHexShapeInfo(ShapeStorageInfo<PointyHexPoint> info) : base(info) {}
	}

	public class FlatHexShapeInfo<TCell> : ShapeInfo<TCell, FlatHexPoint>
	{
		public FlatHexShapeInfo(ShapeStorageInfo<FlatHexPoint> info) : base(info) {}
	}

	public class TileCell : MonoBehaviour {}

	public class SpriteCell : TileCell {}

	public class UVCell : TileCell {}

	public class TextureCell : TileCell {}

	public class MeshTileCell : TileCell {}

	public interface IGridToWorldMap<TPoint>
	{
		Vector2 this[TPoint point] { get; }
	}

	/// <summary>
	/// Lays pointy hexes of the given width and height out edge to edge, rows three quarters of a hex
	/// apart.
	/// </summary>
	public class PointyHexMap : IGridToWorldMap<PointyHexPoint>
	{
		private readonly Vector2 cellDimensions;

		public PointyHexMap(Vector2 cellDimensions)
		{
			this.cellDimensions = cellDimensions;
		}

		public Vector2 this[PointyHexPoint point]
		{
			get { return new Vector2(cellDimensions.x * (point.X + point.Y / 2.0f), cellDimensions.y * 0.75f * point.Y); }
		}
	}
}
