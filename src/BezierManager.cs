/*
 * Moves a Transform along a timed cubic Bezier path. Each segment runs from one point to the next,
 * using the start's right handle and the end's left handle as controls, and time maps linearly to
 * the segment parameter. UpdateBezier is called per frame with the elapsed path time: it sets the
 * position, turns the forward axis onto the tangent, rolls the up axis toward a blend of path
 * acceleration and world up, and applies active curve events. CombineCurve builds one curve whose
 * position at every time is the sum of two input curves, splitting segments with DevidePoint.
 * TimeApproximate estimates the travel time of a velocity-annotated curve.
 */
using System;
using UnityEngine;

public class BezierManager : MonoBehaviour  
{
    /// <summary>
    /// Resets the lock flags, then sets them from events whose [startTime, endTime) window contains
    /// time. A roll event locks only the wing rotation, and a lock event locks both head and wing.
    /// </summary>
    static void CheckEvent(BezierCurve curve, float time, ref bool lockPosition, ref bool lockRotationHead, ref bool lockRotationWing)
    {
        lockPosition = false;
        lockRotationHead = false;
        lockRotationWing = false;

        for (int i = 0; i < curve.events.Count; i++)
        {
            CurveEvent e = curve.events[i];
            switch (e.type)
            {
                case CurveEvent.CurveEventType.RollRoatate:
                    {
                        if (e.startTime <= time && time < e.endTime)
                        {
                            lockRotationWing = true;
                        }
                        break;
                    }
                case CurveEvent.CurveEventType.LockRotate:
                    {
                        if (e.startTime <= time && time < e.endTime)
                        {
                            lockRotationHead = true;
                            lockRotationWing = true;
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Runs after the path-driven rotations, so a roll event spins obj about its forward axis while
    /// wing alignment is locked and cannot undo it. For example, rollAngleVelocityRadian 1 at 60
    /// frames per second adds about 0.95 degrees a frame.
    /// </summary>
    static void ApplyEvent(BezierCurve curve, Transform obj, float time)
    {
        for (int i = 0; i < curve.events.Count; i++)
        {
            CurveEvent e = curve.events[i];
            switch (e.type)
            {
                case CurveEvent.CurveEventType.RollRoatate:
                    {
                        if (e.startTime <= time && time < e.endTime)
                        {
                            float angle = e.rollAngleVelocityRadian * Mathf.Rad2Deg * Time.deltaTime;
                            obj.rotation = Quaternion.AngleAxis(angle, obj.forward) * obj.rotation;
                        }
                        break;
                    }                
            }
        }
    }

    /// <summary>
    /// Straight interpolation: t 0 gives start and t 1 gives end.
    /// </summary>
    public static Vector3 CalculateLinearBezier(Vector3 start, Vector3 end, float t)
    {
        return (1 - t) * start + t * end;
    }

    public static Vector3 CalculateQuadraticBezier(Vector3 start, Vector3 p1, Vector3 end, float t)
    {
        return (1 - t) * (1 - t) * start + 2 * (1 - t) * t * p1 + t * t * end;
    }

    /// <summary>
    /// Cubic Bernstein form; UpdateBezier passes t in the range 0 to 1.
    /// </summary>
    public static Vector3 CalculateBezier(Vector3 start, Vector3 p1, Vector3 p2, Vector3 end, float t)
    {
        return (1 - t) * (1 - t) * (1 - t) * start + 3 * (1 - t) * (1 - t) * t * p1 + 3 * (1 - t) * t * t * p2 + t * t * t * end;
    }

    /// <summary>
    /// Derivative of CalculateBezier with respect to t, expanded per control point. At t 0 it
    /// equals 3 * (p1 - start), so the tangent leaves along the start handle.
    /// </summary>
    public static Vector3 DifferentiateBezier(Vector3 start, Vector3 p1, Vector3 p2, Vector3 end, float t)
    {
        return 3 * (1 - t) * (1 - t) * -1 * start + 3 * (1 - t) * (1 - 3 * t) * p1 + 3 * t * (2 - 3 * t) * p2 + 3 * t * t * end;
    }

    /// <summary>
    /// Second derivative with respect to t; at t 0 it is 6 * (start - 2 * p1 + p2).
    /// </summary>
    public static Vector3 SecondDifferentiateBezier(Vector3 start, Vector3 p1, Vector3 p2, Vector3 end, float t)
    {
        return 6 * (1 - t) * start + 6 * (3 * t - 2) * p1 + 6 * (1 - 3 * t) * p2 + 6 * t * end;
    }

    public static bool UpdateBezier(Transform obj, BezierCurve curve, float time, Vector3 offset)
    {
        int i;
        // Finds the first segment whose end time is later than time; a time equal to a point's
        // time falls into the following segment.
        for (i = 0; i < curve.points.Count - 1; i++)
        {
            if (time < curve.points[i + 1].time)
            {
                break;
            }
        }
        // Past the last point's time, the object is pinned to that point and left unrotated, and
        // false tells the caller the path is finished.
        if (i >= curve.points.Count - 1)
        {
            obj.position = curve.points[curve.points.Count - 1].point + offset;
            return false;
        }

        bool lockPosition = false;
        bool lockRotationHead = false;
        bool lockRotationWing = false;
        CheckEvent(curve, time, ref lockPosition, ref lockRotationHead, ref lockRotationWing);

        BezierPoint start = curve.points[i];
        BezierPoint end = curve.points[i + 1];

        // Linear time-to-parameter mapping: a segment from 1 to 3 seconds at time 2 gives t 0.5.
        float t = (time - start.time) / (end.time - start.time);

        // 베지어 커브는 항상 start의 right와 end의 left를 제어점으로 사용합니다.

        // Point
        if (lockPosition == false)
        {
            obj.position = CalculateBezier(start.point, start.right, end.left, end.point, t) + offset;
        }

        // Head Rotation
        Vector3 differentiate = DifferentiateBezier(start.point, start.right, end.left, end.point, t);
        // A zero tangent falls back to the current forward, so the roll axis below stays defined.
        Vector3 firstAxis = differentiate == Vector3.zero ? obj.forward : differentiate.normalized;
        // Turns forward onto the tangent in a single step each frame, unlike the rate-limited roll
        // below.
        Quaternion followForwardDirQ = Quaternion.FromToRotation(obj.forward, differentiate.normalized);
        if (lockRotationHead == false)
        {
            obj.rotation = followForwardDirQ * obj.rotation;
        }

        // Wing Rotation
        Vector3 secondDifferentiate = SecondDifferentiateBezier(start.point, start.right, end.left, end.point, t);
        float coeff = curve.AccCoeff;

        // AccCoeff blends the up reference: 0 keeps world up, 1 uses the second derivative divided
        // by the segment duration, and 0.5 weights both equally.
        Vector3 upRef = secondDifferentiate / (end.time - start.time) * coeff + Vector3.up * (1 - coeff);
        // Removing the component along the heading leaves a target up direction perpendicular to
        // it.
        Vector3 secondaryNormal = upRef - Vector3.Project(upRef, firstAxis);        
        float angle = Vector3.Angle(obj.up, secondaryNormal);

        float secondaryAxisMaxVelocity = 300; // degree / sec
        // Vector3.Angle is unsigned, up to 180 degrees. The clamp caps the roll at 300 degrees a
        // second, which is 5 degrees a frame at 60 frames per second.
        angle = Mathf.Clamp(angle, 0, secondaryAxisMaxVelocity * Time.deltaTime);
        // The sign of the cross product along forward decides which way to turn about the heading.
        if (Vector3.Dot(Vector3.Cross(obj.up, secondaryNormal), obj.forward) < 0)
        {
            angle = -angle;
        }
        Quaternion rotation = Quaternion.AngleAxis(angle, firstAxis);        
        if (lockRotationWing == false)
        {
            obj.rotation = rotation * obj.rotation;
        }

        ApplyEvent(curve, obj, time);

        return true;
    }

    public static void CombineCurve(BezierCurve curve1, BezierCurve curve2, ref BezierCurve result)
    {
        // The result gets a single AccCoeff, the mean of the two inputs.
        result.AccCoeff = (curve1.AccCoeff + curve2.AccCoeff) / 2f; // average coeff
        result.events = new System.Collections.Generic.List<CurveEvent>();
        result.points = new System.Collections.Generic.List<BezierPoint>();

        // merging events
        int i = 0, j = 0;
        // Merges by startTime, so the output is ordered whenever each input list is; on equal
        // start times the curve2 event goes first.
        while (i < curve1.events.Count || j < curve2.events.Count)
        {
            if (i >= curve1.events.Count)
                result.events.Add(curve2.events[j++]);
            else if (j >= curve2.events.Count)
                result.events.Add(curve1.events[i++]);
            else if (curve1.events[i].startTime < curve2.events[j].startTime)
                result.events.Add(curve1.events[i++]);
            else
                result.events.Add(curve2.events[j++]);
        }

        // merging points

        BezierPoint p1c, p1d;
        // p1c and p1d are curve1's points before and after the current time. The leading p1c sits
        // on the first point with time float.MinValue and collapsed handles, so curve1 contributes
        // its first position before it begins. An empty curve gets a zero point at float.MaxValue
        // and contributes nothing.
        if (curve1.points.Count > 0)
        {
            p1c = new BezierPoint(curve1.points[0].point, curve1.points[0].point, curve1.points[0].point, float.MinValue);
            p1d = new BezierPoint(curve1.points[0].point, curve1.points[0].point, curve1.points[0].right, curve1.points[0].time);
        }
        else
        {
            p1c = new BezierPoint(Vector3.zero, Vector3.zero, Vector3.zero, float.MinValue);
            p1d = new BezierPoint(Vector3.zero, Vector3.zero, Vector3.zero, float.MaxValue);
        }

        BezierPoint p2c, p2d;
        if (curve2.points.Count > 0)
        {
            p2c = new BezierPoint(curve2.points[0].point, curve2.points[0].point, curve2.points[0].point, float.MinValue);
            p2d = new BezierPoint(curve2.points[0].point, curve2.points[0].point, curve2.points[0].right, curve2.points[0].time);
        }
        else
        {
            p2c = new BezierPoint(Vector3.zero, Vector3.zero, Vector3.zero, float.MinValue);
            p2d = new BezierPoint(Vector3.zero, Vector3.zero, Vector3.zero, float.MaxValue);
        }

        i = 0;
        j = 0;
        // Each pass emits one result point at whichever next knot comes first, splitting the other
        // curve's current segment at that time so both curves share the knot. A Bezier is linear
        // in its control points, so adding the matching points and handles gives a segment that
        // traces the sum of the two curves.
        while (i < curve1.points.Count || j < curve2.points.Count)
        {
            int next;
            float a;
            if (i >= curve1.points.Count)
            {
                // Once one curve is used up, a is 0 and its held point is split at its start, so
                // it contributes its last position with zero-length handles.
                next = 2;
                a = 0;
            }
            else if (j >= curve2.points.Count)
            {
                next = 1;
                a = 0;
            }
            else if (p1d.time > p2d.time)
            {
                next = 2;
                if (i == 0)
                {
                    a = 1;
                }
                else
                {
                    // Fraction of curve1's current segment at which curve2's next knot falls: a
                    // segment from 0 to 4 seconds and a knot at 1 give a 0.25. When i is 0, the
                    // float.MinValue start would distort this, so a is 1, which yields the held
                    // first point.
                    a = (p2d.time - p1c.time) / (p1d.time - p1c.time);
                }
            }
            else
            {
                next = 1;
                if (j == 0)
                {
                    a = 1;
                }
                else
                {
                    a = (p1d.time - p2c.time) / (p2d.time - p2c.time);
                }
            }
            if (next == 1)
            {
                Vector3 pa, pa1, pa2, pa3, pa4;
                // Splits curve2's segment: the remaining half keeps pa4 as p2d's left handle, the
                // previous result point's right handle adds the first half's handle pa1, and the
                // split point becomes curve2's new p2c at p1d's time.
                BezierManager.DevidePoint(p2c.point, p2c.right, p2d.left, p2d.point, a, out pa, out pa1, out pa2, out pa3, out pa4);
                p2d.left = pa4;
                if (result.points.Count > 0)
                    result.points[result.points.Count - 1].right = p1c.right + pa1;
                p2c = new BezierPoint(pa2, pa, pa3, p1d.time);

                // The emitted point sums curve1's knot and curve2's split point, handle by handle.
                result.points.Add(new BezierPoint(p1d.left + p2c.left, p1d.point + p2c.point, p1d.right + p2c.right, p1d.time));
                i++;
                p1c = p1d;
                if (i < curve1.points.Count)
                {
                    p1d = curve1.points[i].Clone() as BezierPoint;
                }
                else
                {
                    // Past curve1's last point, a collapsed point at float.MaxValue is held, so
                    // curve2's knots always come first and curve1 stays at its final position.
                    p1d = new BezierPoint(p1c.point, p1c.point, p1c.point, float.MaxValue);
                    p1c.right = p1c.point;
                }
            }
            else if (next == 2)
            {
                Vector3 pa, pa1, pa2, pa3, pa4;
                // Mirror of the branch above, with the roles of the two curves swapped.
                BezierManager.DevidePoint(p1c.point, p1c.right, p1d.left, p1d.point, a, out pa, out pa1, out pa2, out pa3, out pa4);
                p1d.left = pa4;
                if (result.points.Count > 0)
                    result.points[result.points.Count - 1].right = p2c.right + pa1;
                p1c = new BezierPoint(pa2, pa, pa3, p2d.time);
                result.points.Add(new BezierPoint(p2d.left + p1c.left, p2d.point + p1c.point, p2d.right + p1c.right, p2d.time));
                j++;
                p2c = p2d;
                if (j < curve2.points.Count)
                {
                    p2d = curve2.points[j].Clone() as BezierPoint;
                }
                else
                {
                    p2d = new BezierPoint(p2c.point, p2c.point, p2c.point, float.MaxValue);
                    p2c.right = p2c.point;
                }
            }
        }
    }

    public static void DevidePoint(
        Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float a,
        out Vector3 pa,
        out Vector3 pa1, out Vector3 pa2, out Vector3 pa3, out Vector3 pa4)
    {
        // De Casteljau split at parameter a: the first piece is p0, pa1, pa2, pa and the second is
        // pa, pa3, pa4, p3, and together they trace the original curve. At a 0.5, pa1 is the
        // midpoint of p0 and p1.
        pa = BezierManager.CalculateBezier(p0, p1, p2, p3, a);
        pa1 = BezierManager.CalculateLinearBezier(p0, p1, a);
        pa2 = BezierManager.CalculateQuadraticBezier(p0, p1, p2, a);
        pa3 = BezierManager.CalculateQuadraticBezier(p1, p2, p3, a);
        pa4 = BezierManager.CalculateLinearBezier(p2, p3, a);
    }

    public static void DevidePoint(
        Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float a1, float a2,
        out Vector3 pa1_left, out Vector3 pa1, out Vector3 pa1_right,
        out Vector3 pa2_left, out Vector3 pa2, out Vector3 pa2_right)
    {
        // Returns the middle piece between a1 and a2 plus the outer handles. pa1_left and
        // pa2_right come from splits at a1 and a2. pa1_right and pa2_left come from splitting the
        // piece from 0 to a2 again at a1 / a2, so a2 must be nonzero.
        pa1 = BezierManager.CalculateBezier(p0, p1, p2, p3, a1);
        pa2 = BezierManager.CalculateBezier(p0, p1, p2, p3, a2);
        pa1_left = BezierManager.CalculateQuadraticBezier(p0, p1, p2, a1);
        pa2_right = BezierManager.CalculateQuadraticBezier(p1, p2, p3, a2);
        pa1_right = BezierManager.CalculateQuadraticBezier(BezierManager.CalculateLinearBezier(p0, p1, a2), BezierManager.CalculateQuadraticBezier(p0, p1, p2, a2), pa2, a1 / a2);
        pa2_left = BezierManager.CalculateLinearBezier(BezierManager.CalculateQuadraticBezier(p0, p1, p2, a2), pa2, a1 / a2);
    }

    public static float TimeApproximate(Bezier2Curve curve)
    {
        // Each segment is cut into 10 chords; a curve with fewer than two points returns 0.
        int n = 10; // 구간 나누기 개수
        float millage = 0f;
        for (int i = 1; i < curve.points.Count; i++)
        {
            Vector3 p0 = curve.points[i - 1].point;
            Vector3 p1 = curve.points[i - 1].right;
            Vector3 p2 = curve.points[i].left;
            Vector3 p3 = curve.points[i].point;
            float v0 = curve.points[i - 1].velocity;
            float v1 = curve.points[i].velocity;
            Vector3 save = BezierManager.CalculateBezier(p0, p1, p2, p3, 0);
            Vector3 vsave = Vector3.zero;

            for (int j = 1; j <= n; j++)
            {
                float segment = (float)j / n;
                // Velocity is interpolated linearly at the chord's midpoint; for j 1 this is (9.5
                // * v0 + 0.5 * v1) / 10.
                float currV = (v0 * (n - (j - 0.5f)) + v1 * (j - 0.5f)) / n;
                vsave = BezierManager.CalculateBezier(p0, p1, p2, p3, segment);
                float distance = (vsave - save).magnitude;
                // Chord length over speed adds that chord's travel time, so the total is in time
                // units when velocity is distance per time. A zero speed over a nonzero chord
                // makes the sum infinite.
                millage += distance / currV;
                save = vsave;
            }
        }

        return millage;
    }
}
