/*
 * Checks BezierManager.UpdateBezier on a two-point curve whose points have the times 0 and 2:
 * where the object sits mid-segment with an offset added, the false answer once time passes the
 * last point, and a LockRotate event that holds the rotation only inside its window.
 */
using UnityEngine;
using Xunit;

// Enemies fly timed cubic Bezier segments; curve events lock the rotation in their window.
public class BezierTests
{
    static BezierCurve Curve()
    {
        var curve = new GameObject("curve").AddComponent<BezierCurve>();
        curve.points.Add(new BezierPoint(Vector3.zero, new Vector3(0, 0, 0), new Vector3(10, 0, 0), 0f));
        curve.points.Add(new BezierPoint(new Vector3(20, 10, 0), new Vector3(30, 10, 0), Vector3.zero, 2f));
        return curve;
    }

    [Fact]
    public void UpdateBezierPlacesTheObjectOnTheSegmentAndEndsAfterTheLastPoint()
    {
        var curve = Curve();
        var plane = new GameObject("plane").transform;
        // Time 1 lies halfway between the point times 0 and 2, and the true answer means the path
        // is not yet finished.
        Assert.True(BezierManager.UpdateBezier(plane, curve, 1f, new Vector3(0, 0, 5)));
        // t = 0.5: (P0 + 3 P1 + 3 P2 + P3) / 8 = (0 + 30 + 60 + 30, 0 + 0 + 30 + 10) / 8, plus the offset.
        Assert.Equal(15f, plane.position.x, 3);
        Assert.Equal(5f, plane.position.y, 3);
        Assert.Equal(5f, plane.position.z, 3);

        // Time 3 is past the last point's time 2, so the answer is false and the object is left on
        // the last point's position.
        Assert.False(BezierManager.UpdateBezier(plane, curve, 3f, Vector3.zero));
        Assert.Equal(new Vector3(30, 10, 0), plane.position);
    }

    [Fact]
    public void LockRotateEventKeepsTheHeadingInsideItsWindowOnly()
    {
        var curve = Curve();
        curve.events.Add(new CurveEvent(0.5f, 1.5f, CurveEvent.CurveEventType.LockRotate));
        var plane = new GameObject("plane").transform;
        Quaternion before = plane.rotation;
        BezierManager.UpdateBezier(plane, curve, 1f, Vector3.zero);
        Assert.Equal(before, plane.rotation);
        // At 1.5, the end of the event's window, the heading is no longer held.
        BezierManager.UpdateBezier(plane, curve, 1.5f, Vector3.zero);
        Assert.NotEqual(before, plane.rotation);
    }
}
