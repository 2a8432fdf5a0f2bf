/*
 * Unit checks of the helper library: angle arithmetic, factor and curve functions, seeded random
 * ranges and shuffles, ranged chances and weighted lists, string and color helpers, line and
 * circle intersections, the partition grid, a few system helpers, Shaker and the singleton base.
 * Most checks compare single calls with worked values. The random checks seed UnityEngine.Random
 * first and judge by the set or the spread of many draws. The last tests build game objects
 * directly after Engine.Reset.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GFIntersection;
using static GFMath;

public class LibraryTests
{
	/// <summary>
	/// An empty subclass, so that the singleton base can be checked on a type of its own.
	/// </summary>
	public class Solo : MonoBehaviourSingleton<Solo>
	{
	}

	static Vector2 V(float x, float y)
	{
		return new Vector2(x, y);
	}

	static int[] Draws(Func<int> f)
	{
		// Calls the draw 300 times and returns the distinct results in order, so the array shows
		// which values ever came up; with a seeded generator the outcome is the same on every run.
		return Enumerable.Range(0, 300).Select(i => f()).Distinct().OrderBy(i => i).ToArray();
	}

	[Fact]
	public void AnglesWrapAndCompare()
	{
		// Mod keeps the result non-negative, -30 giving 330, where the C# remainder operator gives
		// -30; 720 wraps to 0.
		Assert.True(Mod(-30, 360) == 330 && AngleClamp360(-30) == 330 && AngleClamp360(720) == 0);
		// Both ends of the half turn survive: 540 gives 180 but -540 gives -180, and 270 gives
		// -90.
		Assert.True(AngleClamp180(540) == 180 && AngleClamp180(-540) == -180 && AngleClamp180(270) == -90);
		// The difference is signed and taken the short way round: 10 minus 350 is 20, not -340,
		// and 180 minus 0 gives -180.
		Assert.True(AngleDif(10, 350) == 20 && AngleDif(350, 10) == -20 && AngleDif(180, 0) == -180);
		// Halfway from 350 to 10 is 0, through the wrap, not 180.
		Assert.Equal(0, AngleLerp(350, 10, 0.5f));
		Assert.True(AngleInRange(350, 350, 10) && AngleInRange(5, 350, 10));
		// The arc from 350 to 10 holds its start and 5 but not its end at 10, and 100 lies outside
		// the arc from 0 to 270.
		Assert.False(AngleInRange(10, 350, 10) || AngleInRange(100, 0, 270));
		// Comparison wraps too: 10 counts as ahead of 350, and 370 equals 10.
		Assert.True(AngleCompare(10, 350) == 1 && AngleCompare(350, 10) == -1 && AngleCompare(370, 10) == 0);
		Assert.Equal(270, GetAngleFromPos(0, -2), 3);
		// A near-zero vector gives angle 0.
		Assert.Equal(0, GetAngleFromPos(0.0001f, -0.0001f));
		// The second coordinate maps to z: the angle of (-1, 1) turns back into the unit direction
		// toward (-1, 0, 1).
		Assert.True(GetDirFromAngle(GetAngleFromPos(-1, 1)) == new Vector3(-1, 0, 1).normalized);
	}

	[Fact]
	public void FactorsAndCurves()
	{
		Assert.True(GetClampedFactorOfValueInRange(15, 0, 10) == 1 && GetClampedFactorOfValueInRange(-5, 0, 10) == 0);
		// GetFactorBetween is not clamped: 15 in 0 to 10 gives 1.5, and 1 in 0 to 4 gives 0.25.
		Assert.True(GetFactorBetween(0f, 10f, 15f) == 1.5f && GetFactorBetween(0, 4, 1) == 0.25f);
		float[] q = { 0.2f, 0.04f, 0.008f, 0.0489f, 0.36f, 0.488f, 0.309f, 0.0588f, 0.104f, 0.5878f, 0.9146f, 0.8f,
			0.64f, 0.4096f, 0.1678f, 0.0281f, 0.0618f, -0.1618f, 0.0618f, 0.7608f, 0.4702f, -0.7608f };
		// The table must have one value per GFCurve, in enum order, so a curve added to the enum
		// fails here until its value at 0.2 is added.
		Assert.Equal(q.Length, Enum.GetValues(typeof(GFCurve)).Length);
		for (int i = 0; i < q.Length; i++)
			Assert.Equal(q[i], CurvedDistribution(0.2f, (GFCurve)i), 3);
	}

	[Fact]
	public void RandomRangesKeepTheirEnds()
	{
		UnityEngine.Random.InitState(1);
		int[] closed = { 0, 1, 2 }, open = { 0, 1 };
		RangeInt r = new RangeInt(0, 2);
		// The closed forms can return the upper end 2; the open forms below stop at 1.
		Assert.Equal(closed, Draws(() => GFRandom.RangeClose(0, 2)));
		Assert.Equal(closed, Draws(r.RandomClose));
		Assert.Equal(closed, Draws(new RandomInt(0, 2).Value));
		Assert.Equal(open, Draws(() => GFRandom.RangeOpen(0, 2)));
		Assert.Equal(open, Draws(r.RandomOpen));
		int[] a = { 1, 2, 3, 4, 5 };
		var l = a.ToList();
		GFRandom.Shuffle(a);
		GFRandom.Shuffle(l);
		// The five values were distinct, so five distinct after shuffling means nothing was lost
		// or repeated.
		Assert.True(a.Distinct().Count() == 5 && l.Distinct().Count() == 5);
		// Each of the six orders of three comes about as often.
		foreach (Action<int[]> shuffle in new Action<int[]>[] { GFRandom.Shuffle, s => { var sl = s.ToList(); GFRandom.Shuffle(sl); sl.CopyTo(s); } })
		{
			// The list shuffle is checked on the same footing by copying the shuffled list back
			// into the array.
			var orders = Enumerable.Range(0, 27000).Select(_ => { int[] s = { 0, 1, 2 }; shuffle(s); return string.Concat(s); }).GroupBy(s => s).ToList();
			// 27000 shuffles spread over 6 orders gives 4500 each; each order must land within 300
			// of that.
			Assert.True(orders.Count == 6 && orders.All(g => Math.Abs(g.Count() - 4500) < 300));
		}
	}

	[Fact]
	public void RangesAndChancesMapValues()
	{
		RangeInt r = new RangeInt(0, 10);
		RangeFloat f = new RangeFloat(10, 20);
		// For 0 to 10, 15 has factor 1.5, clamped to 1; 5 moves to 15 in 10 to 20, and -5 clamps
		// to 10.
		Assert.True(r.GetFactor(15) == 1.5f && r.GetClampFactor(15) == 1 && r.TransferValue(5, f) == 15 && r.TransferClampValue(-5, f) == 10);
		Assert.True(f.GetFactor(15) == 0.5f && f.TransferClampValue(25, f) == 20);
		var c = new RandomRangedChances();
		c.m_range = V(0, 10);
		c.m_chances = V(0, 1);
		// The range 0 to 10 maps onto chances 0 to 1, so 3 gives 0.3.
		Assert.Equal(0.3f, c.GetChance(3), 4);
		// Above the range the chance clamps to 1, so Chance(10) is sure and Chance(-5), at chance
		// 0, never passes.
		Assert.True(c.GetChance(20) == 1 && c.Chance(10) && !c.Chance(-5));
		UnityEngine.Random.InitState(2);
		var w = new RandomWeightValuesList();
		// Each pair is a value and its weight: 7 with 3, 1.6 with 1, and 9 with 0, which is never
		// picked.
		w.m_values = new[] { V(7, 3), V(1.6f, 1), V(9, 0) };
		w.Init();
		int low = 0;
		for (int i = 0; i < 4000; i++)
		{
			low += w.GetValue() == 1.6f ? 1 : 0;
			// The integer form rounds, so 1.6 comes back as 2, and 9 never comes back.
			Assert.Contains(w.GetIntegerValue(), new[] { 7, 2 });
		}
		// Weight 1 out of 4 gives about 1000 of 4000 draws for 1.6; the seeded run must fall
		// between 850 and 1150.
		Assert.InRange(low, 850, 1150);
		// The test expects weight 1 for 2, the rounded 1.6.
		Assert.True(w.GetChanceOfValue(7f) == 3 && w.GetChanceOfValue(2) == 1);
	}

	[Fact]
	public void StringsAndColors()
	{
		Assert.True(GFString.GetUnindexedString("txt12") == "txt1" && GFString.GetUnindexedString("txt") == "");
		// Comparison ignores case and a trailing index, but "Doors" differs from "Door1".
		Assert.True(GFString.CompareUnindexedString("Door1", "door2") && GFString.CompareUnindexedString("Door", "door2"));
		Assert.False(GFString.CompareUnindexedString("Door1", "Doors"));
		// The suffix is matched without regard to case.
		Assert.True(GFString.CutEndOfString("Name.XML", ".xml") == "Name");
		Vector2[] v = GFString.ParseListOfVector2("1.5, 2,x,4, 5");
		// Numbers are taken in pairs: "x" reads as 0, giving (0, 4), and the unpaired trailing 5
		// is dropped.
		Assert.True(v.Length == 2 && v[0] == V(1.5f, 2) && v[1] == V(0, 4));
		// The packed order puts alpha in the top byte and red after it, so opaque red is
		// 0xFFFF0000.
		Assert.Equal(0xFFFF0000, GFColor.ColorToUint(Color.red));
		Assert.Equal(0x80402010u, GFColor.ColorToUint(GFColor.UintToColor(0x80402010)));
		// The lerp is not clamped: t of 1.5 from black to white gives 1.5 in green.
		Assert.Equal(1.5f, GFColor.Lerp(Color.black, Color.white, 1.5f).g);
	}

	[Fact]
	public void LinesMeetCircles()
	{
		Vector2 r0, r1, hit, c = V(1, 1);
		// A horizontal line through the center of the unit circle at (1, 1) crosses it at x 0 and
		// x 2, the nearer to the line's first point coming first.
		Assert.Equal(2, LineVsCircle(1, 1, 1, V(-2, 1), V(-1, 1), out r0, out r1));
		Assert.True(r0 == V(0, 1) && r1 == V(2, 1));
		Assert.Equal(1, LineVsCircle(1, 1, 1, V(-2, 2), V(-1, 2), out r0, out r1));
		// A line touching the top of the circle gives one point, and the second output is left at
		// zero.
		Assert.True(r0 == V(1, 2) && r1 == V(0, 0));
		Assert.Equal(0, LineVsCircle(1, 1, 1, V(-2, 3), V(-1, 3), out r0, out r1));
		// Going from (3, 1) toward (-1, 1), the first crossing met is (2, 1).
		Assert.True(SegmentVsCircle(1, 1, 1, V(3, 1), V(-1, 1)) == V(2, 1));
		Assert.True(DirVsCircle(c, 1, V(-2, 1), V(-1, 1), out hit) && hit == V(0, 1));
		// From inside the circle the ray leaves through the far side, at (2, 1).
		Assert.True(DirVsCircle(c, 1, c, V(3, 1), out hit) && hit == V(2, 1));
		Assert.True(DirVsCircle(c, 1, V(-2, 2), V(-1, 2), out hit) && hit == V(1, 2));
		// A ray that starts outside and points away finds nothing.
		Assert.False(DirVsCircle(c, 1, V(3, 1), V(4, 1), out hit));
	}

	[Fact]
	public void GridSystemAndDebug()
	{
		var g = new GFPartitionGrid<string>();
		g.Add(new Vector3(0.2f, 0, 0.2f), "a");
		g.Add(new Vector3(0.9f, 0.5f, 0.9f), "a");
		g.Add(new Vector3(-0.5f, 0, 0.5f), "c");
		// The two "a" entries, at x 0.2 and 0.9, fall in the same cell, which the test expects to
		// count the value once.
		Assert.Equal(1, g.GetCountAt(Vector3.one * 0.5f));
		// Negative x lands in a different cell from positive x: only "c" is found near -0.1.
		Assert.Equal(new[] { "c" }, g.GetAll(new Vector3(-0.1f, 0, 0)));
		g.Remove(new Vector3(0.7f, 0.1f, 0.3f), "a");
		// A removal anywhere in the cell takes "a" out of the whole cell.
		Assert.False(g.Contains(Vector3.zero, "a"));
		// An empty cell gives null rather than an empty list.
		Assert.Null(g.GetAll(Vector3.one * 5));
		// 3725.9 seconds is 1 hour, 2 minutes and 5.9 seconds, shown as 01:02:05 with the fraction
		// dropped; hours go past 24 without wrapping, 90000 giving 25.
		Assert.True(GFSystem.FormatTime(3725.9f) == "01:02:05" && GFSystem.FormatTime(90000) == "25:00:00");
		Assert.True(GFDebug.ScreenToViewport(V(0, 0)) == V(1, 1) && GFDebug.ViewportToScreen(V(0, 0)) == V(640, 360));
		Engine.Reset();
		GameObject o = new GameObject("o");
		Material m = new Material(Shader.Find("x"));
		MeshRenderer child = new GameObject("child").AddComponent<MeshRenderer>();
		child.transform.parent = o.transform;
		child.sharedMaterial = m;
		GFSystem.SetRenderQueue(o, GFSystem.RenderQueueTransparent);
		// The child's own material instance gets 3000 while the shared material keeps 2000, so the
		// change reaches child renderers and goes through per-renderer copies.
		Assert.True(child.material.renderQueue == 3000 && m.renderQueue == 2000);
	}

	[Fact]
	public void ShakerShakesOnceAndRestores()
	{
		Engine.Reset();
		Transform t = new GameObject("s").transform;
		Shaker s = t.gameObject.AddComponent<Shaker>();
		s.m_moveAmplitude = Vector3.up;
		s.Shake();
		Engine.Step(0.1f);
		// After 0.1 of shaking the object has moved and tilted.
		Assert.True(s.IsShaking() && t.position != Vector3.zero);
		Assert.Equal(8.56f, t.localEulerAngles.z, 2);
		Engine.Step(0.5f);
		// This second Shake comes while the first is still running; half a second later the shake
		// is over all the same, so it does not restart the shake.
		s.Shake();
		Engine.Step(0.5f);
		Assert.False(s.IsShaking());
		// At the end position and rotation are back at zero.
		Assert.True(t.position == Vector3.zero && t.eulerAngles == Vector3.zero);
	}

	[Fact]
	public void SingletonKeepsTheFirstInstance()
	{
		Engine.Reset();
		Solo a = new GameObject().AddComponent<Solo>();
		new GameObject().AddComponent<Solo>();
		// The second instance does not replace the first.
		Assert.Same(a, Solo.instance);
		UnityEngine.Object.Destroy(a.gameObject);
		// The check uses == against null, which treats a destroyed object as null, so the stale
		// reference counts as gone.
		Assert.True(Solo.instance == null);
		// Once the first is destroyed, the next instance made takes its place.
		Assert.Same(new GameObject().AddComponent<Solo>(), Solo.instance);
	}
}
