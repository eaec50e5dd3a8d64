/*
 * Serializable data for a path of cubic Bezier segments: a component holds control points and
 * events, and each event is active over a range of segment positions. Bezier2Player reads this
 * data while moving an object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bezier2Curve : MonoBehaviour {
    /// <summary>
    /// Default weight given to the acceleration direction when Bezier2Player builds its roll
    /// target; it is used wherever no ChangeAccCoeff event is active.
    /// </summary>
    public float AccCoeff;
    /// <summary>
    /// Point i and point i+1 form segment i, with handles taken from point i's right and point
    /// i+1's left.
    /// </summary>
    public List<Bezier2Point> points = new List<Bezier2Point>();
    public List<Bezier2Event> events = new List<Bezier2Event>();
}

[System.Serializable]
public class Bezier2Point : System.ICloneable
{
    public Vector3 left;
    public Vector3 point;
    public Vector3 right;

    /// <summary>
    /// Speed in world units per second at this point; Bezier2Player blends it linearly across a
    /// segment's two points.
    /// </summary>
    public float velocity;

    public Bezier2Point() { }
    public Bezier2Point(Vector3 left, Vector3 point, Vector3 right, float velocity)
    {
        this.left = left;
        this.point = point;
        this.right = right;
        this.velocity = velocity;
    }

    public object Clone()
    {
        return new Bezier2Point(left, point, right, velocity);
    }
}

[System.Serializable]
public class Bezier2Event : System.ICloneable
{
    public enum CurveEventType
    {
        LockDirection = 0, // direction locking
        LockYRotation = 1, // rotation locking using only Y axis
        RollRotation = 2, // rotate by roll angle velocity
        ChangeAccCoeff = 3,
        HeadToPlayer = 4, // rotate object's forward axis to Player's position
    }

    public CurveEventType type;
    /// <summary>
    /// Position in segment units, index plus fraction: an event is active from startIdx up to but
    /// not including endIdx, e.g. 1.5 to 3.0 covers the second half of segment 1 and all of segment
    /// 2.
    /// </summary>
    public float startIdx;
    public float endIdx;

    /// <summary>
    /// Degrees per second that ApplyEvent rolls by for RollRotation.
    /// </summary>
    public float rollAngleVelDeg;
    public float accCoeff; // ChangeAccCoeff

    public Bezier2Event() { }
    public Bezier2Event(CurveEventType type, float startIdx, float endIdx)
    {
        this.type = type;
        this.startIdx = startIdx;
        this.endIdx = endIdx;
    }

    public object Clone()
    {
        return new Bezier2Event(type, startIdx, endIdx) { rollAngleVelDeg = rollAngleVelDeg, accCoeff = accCoeff };
    }
}
