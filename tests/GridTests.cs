/*
 * Checks the grid library directly, outside any scene, by calling its helper methods and reading
 * positions from a spliced map.
 */
using System;
using Gamelogic.Grids;
using UnityEngine;
using Xunit;

public class GridTests {

	[Fact]
	public void CompilerHintsRun () {
		// Each of the three helper methods is called and must return true.
		Assert.True(__CompilerHints.__CompilerHint__PointyHex());
		Assert.True(__CompilerHints.__CompilerHint__FlatHex());
		Assert.True(__CompilerHintsGL.CallAll__());
	}

	[Fact]
	public void SplicedMapAddsTheOffsetThatThePointsIndexPicks () {
		SplicedMap<PointyHexPoint> map = new SplicedMap<PointyHexPoint>(new PointyHexMap(new Vector2(2, 4)), new[] { new Vector2(0, 0), new Vector2(0.5f, -1) });
		// The base map puts (1, 2) at (2 * (1 + 2 / 2), 4 * 0.75 * 2) = (4, 6).
		Vector2 p = map[new SplicedPoint<PointyHexPoint>(new PointyHexPoint(1, 2), 1)];
		// Index 1 picks the offset (0.5, -1), and adding it to (4, 6) gives (4.5, 5).
		Assert.Equal((4.5f, 5.0f), (p.x, p.y));
		// Only indices 0 and 1 have an offset, so index 2 throws.
		Assert.Throws<IndexOutOfRangeException>(() => map[new SplicedPoint<PointyHexPoint>(PointyHexPoint.Zero, 2)]);
	}
}
