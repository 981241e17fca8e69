/*
 * Tests the hex-grid world spaces, the integer and float ranges and the sliding mean averages.
 * Cell centres go to world coordinates and back, points beside a slanted hexagon edge are
 * resolved, and a looping space wraps x past its width. Each assert pins an exact, hand-worked
 * boundary result.
 */
using renmeTec;
using UnityEngine;
using Xunit;

/// <summary>The renmeTec and math libraries (hex world spaces, Range and RangeF, mean averages).</summary>
public class LibraryTests
{
	static readonly IPoint2[] Cells = { new IPoint2(0, 0), new IPoint2(3, 0), new IPoint2(1, 1), new IPoint2(3, 1), new IPoint2(2, 2), new IPoint2(0, 3) };

	[Fact]
	public void CellCentreMapsBackToItsCell()
	{
		var ws = new WorldSpace(new HexSpace(new IRect(new IPoint2(0, 0), new IPoint2(4, 4)), false), 1.5F);
		var ws2 = new WorldSpace2D(new HexSpace(new IRect(new IPoint2(2, 3), new IPoint2(4, 4)), false), 2F, new Vector2(10, -5));
		foreach (var c in Cells) {
			Vector3 w; IPoint2 cell; Vector2 off;
			ws.cellCenter2World(c, out w);
			Assert.True(ws.world2Cell2D(w.ToXZ(), out cell, out off, true));
			Assert.Equal(c, cell);
			// The expected offset is (size/2, size/√3): (0.75, 0.866) for size 1.5 here and (1,
			// 1.1547) for size 2 below.
			Assert.True((off - new Vector2(0.75F, 0.8660254F)).magnitude < 1e-4F);

			// Shifted by the second rect's origin (2,3) so every cell stays inside that rect.
			var c2 = c + new IPoint2(2, 3);
			Vector2 w2;
			ws2.cellCenter2World(c2, out w2);
			Assert.True(ws2.world2Cell(w2, out cell, out off));
			Assert.Equal(c2, cell);
			Assert.True((off - new Vector2(1F, 1.1547005F)).magnitude < 1e-4F);
		}
	}

	[Fact]
	public void PointNearSlantedEdgeMapsToTheHexagonHoldingIt()
	{
		// Cell (1,0)'s upper-left edge runs from (1, 0.866) to (1.5, 1.155); both points lie in
		// its bounding box, the upper one is across the edge, in odd-row cell (0,1).
		var ws = new WorldSpace(new HexSpace(new IRect(new IPoint2(0, 0), new IPoint2(4, 4)), false), 1F);
		IPoint2 cell;
		ws.world2Cell2D(new Vector2(1.1F, 0.9F), out cell);
		Assert.Equal(new IPoint2(1, 0), cell);
		ws.world2Cell2D(new Vector2(1.1F, 0.95F), out cell);
		Assert.Equal(new IPoint2(0, 1), cell);
		// The same two points, scaled by the cell size 2 and moved by the origin (-3, 1), must
		// split the same way.
		var ws2 = new WorldSpace2D(new HexSpace(new IRect(new IPoint2(0, 0), new IPoint2(4, 4)), false), 2F, new Vector2(-3, 1));
		ws2.world2Cell(new Vector2(-3 + 2.2F, 1 + 1.8F), out cell);
		Assert.Equal(new IPoint2(1, 0), cell);
		ws2.world2Cell(new Vector2(-3 + 2.2F, 1 + 1.9F), out cell);
		Assert.Equal(new IPoint2(0, 1), cell);
	}

	[Fact]
	public void LoopingWorldWrapsXPastItsEdge()
	{
		var rect = new IRect(new IPoint2(0, 0), new IPoint2(4, 3));
		var ws = new WorldSpace(new HexSpace(rect, true), 1F);
		var p = new Vector2(4.5F, 0.6F);
		IPoint2 cell; Vector2 off;
		Assert.True(ws.world2Cell2D(p, out cell));
		// Column 4 is one past the 4-wide rect and wraps to 0; with the last argument false below
		// it stays 4.
		Assert.Equal(new IPoint2(0, 0), cell);
		Assert.True(ws.world2Cell2D(p, out cell, out off, false));
		Assert.Equal(new IPoint2(4, 0), cell);
		// Just left of x=0 wraps the other way, into the last column 3.
		Assert.True(ws.world2Cell2D(new Vector2(-0.2F, 1.5F), out cell));
		Assert.Equal(new IPoint2(3, 1), cell);
		Assert.False(new WorldSpace(new HexSpace(rect, false), 1F).world2Cell2D(p, out cell));
	}

	[Fact]
	public void RangeRules()
	{
		// Reversed bounds are read as 3..7, and the integer length counts both ends: 7 - 3 + 1 =
		// 5.
		var r = new Range(7, 3);
		Assert.Equal(5, r.length);
		Assert.True(r.IsInRange(3) && r.IsInRange(7) && !r.IsInRange(8) && !r.IsInRange(2));
		Assert.Equal(7, r.Clamp(10));
		Assert.Equal(3F, r.Clamp(1.5F));
		// A t of 2 stops at the upper end 7 instead of extrapolating to 3 + 2 × 4 = 11.
		Assert.Equal(7F, r.Lerp(2F));
		Assert.False(r.isZero);
		bool lo = false, hi = false;
		var rnd = new System.Random(1);
		for (int k = 0; k < 200; k++) {
			int a = r.GetRandom(), b = r.GetRandom(rnd);
			Assert.True(r.IsInRange(a) && r.IsInRange(b));
			lo |= a == 3; hi |= a == 7;
		}
		// Both ends turning up over 200 draws shows the integer GetRandom includes 7.
		Assert.True(lo && hi);

		var f = new RangeF(2.5F, -1.5F);
		// The float length has no +1: 2.5 - (-1.5) = 4.
		Assert.Equal(4F, f.length);
		Assert.Equal(0.5F, f.GetMiddle());
		Assert.Equal(2.5F, f.Clamp(3F));
		Assert.True(f.IsInRange(2) && !f.IsInRange(3));
		for (int k = 0; k < 100; k++) {
			float a = f.GetRandom(), b = f.GetRandom(rnd);
			// The seeded overload is held to an open top, b < 2.5, while the unseeded one may
			// return 2.5.
			Assert.True(a >= -1.5F && a <= 2.5F && b >= -1.5F && b < 2.5F);
		}
	}

	[Fact]
	public void MeanAveragesKeepTheLastSamples()
	{
		var m = new MeanAverageF(3);
		Assert.Equal(0F, m.Get());
		m.AddSample(1); m.AddSample(2);
		// Only samples added so far are averaged: (1 + 2) / 2 = 1.5, not a division by the
		// capacity 3.
		Assert.Equal(1.5F, m.Get());
		m.AddSample(3); m.AddSample(6);
		// The window of 3 has dropped the 1, leaving (2 + 3 + 6) / 3.
		Assert.Equal(11F / 3F, m.Get(), 5);
		m.Reset();
		Assert.Equal(0F, m.Get());

		var v = new MeanAverageVec(2);
		v.AddSample(new Vector3(1, 0, 0)); v.AddSample(new Vector3(3, 2, 0));
		Assert.True(v.Get() == new Vector3(2, 1, 0));
		v.AddSample(new Vector3(5, 4, 6));
		// The third sample evicts (1,0,0): ((3,2,0) + (5,4,6)) / 2 = (4,3,3).
		Assert.True(v.Get() == new Vector3(4, 3, 3));
	}
}
