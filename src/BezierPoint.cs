/*
 * Holds three positions, labelled left, point and right, plus a time value, serializable by Unity
 * and copyable through Clone.
 */
using System;
using UnityEngine;

[Serializable]
public class BezierPoint : ICloneable
{
	public Vector3 left = Vector3.zero;
	public Vector3 point = Vector3.zero;
	public Vector3 right = Vector3.zero;
	public float time;

	public BezierPoint()
	{
	}

	public BezierPoint(Vector3 left, Vector3 point, Vector3 right, float time)
	{
		this.left = left;
		this.point = point;
		this.right = right;
		this.time = time;
	}

	public object Clone()
	{
		// Every field is a value type, so the clone shares no state with this instance.
		return new BezierPoint(left, point, right, time);
	}
}
