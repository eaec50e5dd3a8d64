/*
 * Serializable event over a time range of a BezierCurve, either rolling at a set angular speed or
 * locking rotation recalculation. Clone copies every field, including the roll speed that the
 * constructor does not take.
 */
using UnityEngine;

[System.Serializable]
public class CurveEvent : System.ICloneable
{
    public enum CurveEventType
    {
        RollRoatate, // rool move
        LockRotate, // lock rotation's recalculate
    }

    public float startTime;
    public float endTime;
    public CurveEventType type;
    public float rollAngleVelocityRadian;

    public CurveEvent() { }
    public CurveEvent(float startTime, float endTime, CurveEventType type)
    {
        this.startTime = startTime;
        this.endTime = endTime;
        this.type = type;
    }

    public object Clone()
    {
        return new CurveEvent(startTime, endTime, type){ rollAngleVelocityRadian = rollAngleVelocityRadian };
    }
}
