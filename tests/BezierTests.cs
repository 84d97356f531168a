/*
 * Compares Bezier.MakeSmoothCurve and SmoothLine against a hand-written quadratic Bezier through
 * three points. The sample count grows with the last argument. Passing a transform shifts the
 * samples into that transform's space, and SmoothLine fills long spans with unit-spaced points but
 * leaves short spans as they are.
 */
using UnityEngine;
using Xunit;

public class BezierTests : EngineTest
{
    /// <summary>
    /// At t = 0.5 with the tests' points this gives 0.25·a + 0.5·b + 0.25·c = (2, 2, 0).
    /// </summary>
    static Vector3 Quadratic(Vector3 a, Vector3 b, Vector3 c, float t)
    {
        return (1 - t) * (1 - t) * a + 2 * t * (1 - t) * b + t * t * c;
    }

    [Fact]
    public void MakeSmoothCurve_SamplesTheBezierOfAllPoints_FromFirstToLast_InTheTransformsSpace()
    {
        Vector3 a = new Vector3(0, 0, 0), b = new Vector3(2, 4, 0), c = new Vector3(4, 0, 0);
        var owner = new GameObject("curve").transform;
        owner.position = new Vector3(10, 0, 0);

        Vector3[] local = Bezier.MakeSmoothCurve(new[] { a, b, c }, 2f, null, 1);
        Vector3[] world = Bezier.MakeSmoothCurve(new[] { a, b, c }, 2f, owner, 1);

        // Three points at smoothness 2 give six samples, at t = i/5 for i from 0 to 5.
        Assert.Equal(6, local.Length);
        for (int i = 0; i < local.Length; i++)
        {
            Near(Quadratic(a, b, c, i / 5f), local[i]);
            // With the owner at x 10, every world sample is the local one shifted by exactly 10 on
            // x.
            Near(local[i] + new Vector3(10, 0, 0), world[i]);
        }
    }

    [Fact]
    public void MakeSmoothCurve_Sharpness_RepeatsEachPoint_SoTheCurveKeepsItsEndsAndHugsTheCorner()
    {
        Vector3 a = new Vector3(0, 0, 0), b = new Vector3(2, 4, 0), c = new Vector3(4, 0, 0);

        Vector3[] sharp = Bezier.MakeSmoothCurve(new[] { a, b, c }, 2f, null, 2);

        // Sharpness 2 doubles the count to 12, still starts at a and ends at c, and peaks higher
        // than the plain curve's y of 2.
        Assert.Equal(12, sharp.Length);
        Near(a, sharp[0]);
        Near(c, sharp[11]);
        float peak = 0f;
        foreach (Vector3 p in sharp) peak = Mathf.Max(peak, p.y);
        Assert.True(peak > Quadratic(a, b, c, 0.5f).y);
    }

    [Fact]
    public void SmoothLine_AddsPointsAlongTheCurveEverySegment_AndNoneOnShortSpans()
    {
        Vector3[] line = Bezier.SmoothLine(new[] { new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(6, 0, 0) }, 1f);
        Vector3[] shortSpan = Bezier.SmoothLine(new[] { new Vector3(0, 0, 0), new Vector3(0, 0.5f, 0) }, 1f);

        // Spans of 3 at step 1 give a point at every whole x from 0 to 6, seven in all. The 0.5
        // span keeps only its two ends.
        Assert.Equal(7, line.Length);
        for (int i = 0; i < line.Length; i++) Near(new Vector3(i, 0, 0), line[i]);
        Assert.Equal(2, shortSpan.Length);
    }
}
