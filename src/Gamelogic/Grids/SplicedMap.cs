/*
 * Places a spliced point by taking its base point's world position from the wrapped map and adding
 * the offset chosen by the point's index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Gamelogic.Grids
{
	public class SplicedMap<TBasePoint> : IGridToWorldMap<SplicedPoint<TBasePoint>>
		where TBasePoint : IGridPoint<TBasePoint>
	{
		private IGridToWorldMap<TBasePoint> baseMap;
		private Vector2[] offsets;

		public SplicedMap(IGridToWorldMap<TBasePoint> baseMap, IEnumerable<Vector2> offsets)
		{
			this.baseMap = baseMap;
			// ToArray copies the offsets once, so later changes to the source sequence do not
			// reach the map.
			this.offsets = offsets.ToArray();
		}

		public Vector2 this[SplicedPoint<TBasePoint> point]
		{
			// An index outside the offsets array throws IndexOutOfRangeException.
			get { return baseMap[point.BasePoint] + offsets[point.I]; }
		}
	}
}
