/*
 * Component holding curve points and time-ranged events; Time gives the last point's time, or 0
 * with no points.
 */
using UnityEngine;
using System.Collections.Generic;

public class BezierCurve : MonoBehaviour {

    public float AccCoeff;
    public List<BezierPoint> points = new List<BezierPoint>();
    public List<CurveEvent> events = new List<CurveEvent>();

    public float Time
    {
        get
        {
            if (points.Count == 0)
                return 0f;
            return points[points.Count - 1].time;
        }
    }

    void OnDrawGizmosSelected()
    {
    }
}
