/*
 * Checks the grounded test against blocks placed in the world, and the wire cube outline that
 * Simple3D registers with VectorManager.
 */
using System;
using System.Linq;
using UnityEngine;
using Vectrosity;
using Xunit;

public class WorldTests
{
	[Fact]
	public void GroundedOnlyAboveASolidBlockInTheCellBelow()
	{
		var host = new Host();
		// Solid cell (0,4,0): y=5.4 is expected grounded above it, y=6.6 is too high, and x=1 is a
		// different column.
		host.Handle("block 0 4 0");
		Assert.Contains("grounded: True", Capture.Console(() => host.Handle("grounded 0 5.4 0")));
		Assert.Contains("grounded: False", Capture.Console(() => host.Handle("grounded 0 6.6 0")));
		Assert.Contains("grounded: False", Capture.Console(() => host.Handle("grounded 1 5.4 0")));
	}

	[Fact]
	public void CubeOutlineHasTwelveDistinctUnitEdgesDrawnIn3D()
	{
		// Cleared first, so the last assertion proves that Simple3D turns 3D drawing on.
		VectorManager.useDraw3D = false;
		var cube = new GameObject("Cube");
		cube.AddComponent<Simple3D>();
		var points = VectorManager.trackedLines[cube].points;
		// Each edge's two endpoints are sorted, so the same edge drawn in either direction counts
		// once.
		var edges = Enumerable.Range(0, points.Length / 2).Select(i => new[] { points[2 * i], points[2 * i + 1] }
			.OrderBy(point => (point.x, point.y, point.z)).Select(point => point.ToString())).Select(pair => string.Join(" ", pair));
		Assert.Equal(12, edges.Distinct().Count());
		for (int i = 0; i < points.Length; i += 2)
		{
			var lengths = new[] { points[i + 1].x - points[i].x, points[i + 1].y - points[i].y, points[i + 1].z - points[i].z }.Select(Math.Abs).OrderBy(length => length).ToArray();
			// Every edge runs along one axis only, with length 1.02.
			Assert.Equal(new[] { 0f, 0f, 1.02f }, lengths, (a, b) => Math.Abs(a - b) < 1e-5f);
		}
		Assert.True(VectorManager.useDraw3D);
	}
}
