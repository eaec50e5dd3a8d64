/*
 * Moves a Transform along a Bezier2Curve at the speeds stored on its points and turns it to follow
 * the path. Init places the object at the first point. Each Update converts elapsed time into a
 * parameter step within the current segment, and any time left past a segment's end carries into
 * the next. SetPosition places the object and runs CheckEvent to set lock flags from the events
 * covering the position. It then aligns forward to the tangent and rolls toward a blended up
 * vector unless locked, and ends with ApplyEvent. Init must precede Update, and the curve needs
 * two or more points to move.
 */
using UnityEngine;

public class Bezier2Player
{
    private Bezier2Curve curve;
    private Transform obj;
    private Vector3 offset = Vector3.zero; // 곡선 상의 위치에 합해지는 위치
    private int index; // current point index
    private float t; // actual path index

    /// <summary>
    /// Recomputed from scratch by CheckEvent on every SetPosition, so they describe only the
    /// current position.
    /// </summary>
    private bool lockDirection, lockRotation, lockYDirection, changeAccCoeff;
    /// <summary>
    /// Taken from the last active ChangeAccCoeff event in list order; read only while
    /// changeAccCoeff is set.
    /// </summary>
    private float accCoeff;

    public Bezier2Player(Bezier2Curve curve, Transform obj)
    {
        this.curve = curve;
        this.obj = obj;

        offset = Vector3.zero;
        this.index = 0;
        this.t = 0f;
    }

    public void Init(Vector3 offset)
    {
        this.offset = offset;
		obj.transform.position= curve.points[0].point + offset;
        index = 0;
        t = 0;
        // Resets up to world up so the roll computed in SetPosition starts from an upright pose.
        obj.up = Vector3.up; // initialize up - rotationY
    }

    private void CheckEvent()
    {
        // Cleared first so events that no longer cover the position stop applying; overlapping
        // events combine their flags.
        lockDirection = false; lockRotation = false; lockYDirection = false; changeAccCoeff = false;

        for (int i = 0; i < curve.events.Count; i++)
        {
            Bezier2Event e = curve.events[i];
            float crtIdx = (float)index + t;
            if (e.startIdx <= crtIdx && crtIdx < e.endIdx)
            {
                switch (e.type)
                {
                    case Bezier2Event.CurveEventType.LockDirection:
                        lockDirection = true;
                        lockRotation = true;
                        break;
                    // RollRotation only suppresses the automatic roll, so ApplyEvent's constant
                    // roll is not pulled back toward the computed up.
                    case Bezier2Event.CurveEventType.RollRotation:
                        lockRotation = true;
                        break;
                    case Bezier2Event.CurveEventType.ChangeAccCoeff:
                        changeAccCoeff = true;
                        accCoeff = e.accCoeff;
                        break;
                    case Bezier2Event.CurveEventType.LockYRotation:
                        lockYDirection = true;
                        lockRotation = true;
                        break;
                    // Every lock is set, so only ApplyEvent's turn toward the player steers the
                    // object.
                    case Bezier2Event.CurveEventType.HeadToPlayer:
                        lockYDirection = true;
                        lockRotation = true;
                        lockDirection = true;
                        break;
                }
            }
        }
    }

    private void ApplyEvent(float dT)
    {
        for (int i = 0; i < curve.events.Count; i++)
        {
            Bezier2Event e = curve.events[i];
            float crtIdx = (float)index + t;
            if (e.startIdx <= crtIdx && crtIdx < e.endIdx) // 특수 조작 구간
            {
                switch (e.type)
                {
                    case Bezier2Event.CurveEventType.RollRotation:
                        // 포물선 회전
                        float rollAngle = e.rollAngleVelDeg * dT;
						// Rolls about the current forward axis, e.g. 90 degrees per second over
						// 0.02 s gives 1.8 degrees.
						obj.transform.rotation = Quaternion.AngleAxis(rollAngle, obj.forward) * obj.transform.rotation;

                        break;
                    case Bezier2Event.CurveEventType.HeadToPlayer:
                        if (Player.Instance != null)
                        {
                            float headToPlayerAngleVel = 60f;
                            // Turns at most 60 degrees per second toward the player, e.g. 1.2
                            // degrees for a 0.02 s step; skipped while Player.Instance is null.
                            Quaternion af = Quaternion.RotateTowards(obj.transform.rotation, Quaternion.LookRotation(Player.Instance.Position - obj.transform.transform.position), dT * headToPlayerAngleVel);
                            obj.transform.rotation = af;
                        }
                        break;
                }
            }
        }
    }

    public void Update(float dT)
    {
        if (IsEnd())
            return;

			Bezier2Point next = curve.points[index + 1];

			Bezier2Point now = curve.points[index];
			
			// Speed blended across the segment: ends of 2 and 4 with t = 0.25 give 2.5.
			float velocity = now.velocity * (1f - t) + next.velocity * t;
			Vector3 diff = BezierManager.DifferentiateBezier(now.point, now.right, next.left, next.point, t);
			float speed = diff.magnitude;
			
			// Dividing by the tangent length turns world distance into a parameter step, so travel
			// along the curve stays near velocity however the handles stretch the parameter.
			float deltaT = dT * velocity/ speed ;
			
			if (t + deltaT <1f)
			{
				t += deltaT;
				
				SetPosition(now, next, t, dT);
			}
			else // reset index
			{
				// elpasedT 내부 보상시간
				float elapsedT = (1f - t) / deltaT;
				
				// elapsedT is the fraction of this step needed to reach t = 1; with t = 0.8 and
				// deltaT = 0.5 it is 0.4, leaving 0.6 of dT for the next segment.
				index++;
				t = 0;
				
				// Past the last point the object snaps to the end of the finished segment;
				// otherwise a recursive Update spends the leftover time on the new segment and can
				// cross further segments the same way.
				if (IsEnd())
					SetPosition(now, next, 1f, dT);
				else
				{
					Update(dT * (1f - elapsedT));
					
				}		
			}
    }

    private void SetPosition(Bezier2Point now, Bezier2Point next, float t, float dT)
    {
        // The offset is added after evaluation, so it shifts the whole path without changing its
        // shape.
        obj.transform.position = BezierManager.CalculateBezier(now.point, now.right, next.left, next.point, t) + offset;
        CheckEvent();

        if (!lockDirection)
        {
            Vector3 diff = BezierManager.DifferentiateBezier(now.point, now.right, next.left, next.point, t);
            if (lockYDirection) // 높이 방향 회전값도 잠금
            {
                diff.y = 0f;
            }
            // Falls back to the current forward when the tangent is zero; it serves as the roll
            // axis below.
            Vector3 diffForward = diff == Vector3.zero ? obj.transform.forward : diff.normalized;
			// 이전 프레임의 회전상태에서 현재 프레임으로 회전하려면 얼마만큼 돌아야 하나?
			Quaternion fromTo = Quaternion.FromToRotation(obj.transform.forward, diff.normalized);

            // The shortest turn from the old forward to the tangent is applied on top of the
            // current rotation, so existing roll is kept.
            obj.transform.rotation =  fromTo * obj.transform.rotation; // 방향 이동

			if (!lockRotation)
			{
				// 진행 방향에 대한 법선 방향으로 회전 (둥글게 도는 형상 만들기)
				Vector3 acceleration = BezierManager.SecondDifferentiateBezier(now.point, now.right, next.left, next.point, t);
				float accCoeff = changeAccCoeff ? this.accCoeff : curve.AccCoeff; // 가속 계수
				// accCoeff 1 uses only the bend direction and 0 only world up.
				Vector3 theUp = acceleration.normalized * accCoeff + Vector3.up * (1f - accCoeff); // 규격화 시키지 않으면 법선 벡터를 구하기 힘들다
				// Removing the component along forward makes the target up perpendicular to
				// travel.
				Vector3 rollUp = theUp - Vector3.Project(theUp, diffForward);
				float rollAngle = Vector3.Angle(obj.up, rollUp);

				const float rollAngleVelocity = 600f;
				// Roll is capped at 600 degrees per second, e.g. 12 degrees in a 0.02 s step.
				rollAngle = Mathf.Clamp(rollAngle, 0, rollAngleVelocity * dT);
				// Vector3.Angle is unsigned, so the cross product's side relative to forward
				// supplies the sign.
				if (Vector3.Dot(Vector3.Cross(obj.up, rollUp), obj.forward) < 0)
					rollAngle = -rollAngle;
				
				Quaternion toMoveDirection = Quaternion.AngleAxis(rollAngle, diffForward);

				obj.transform.rotation = toMoveDirection * obj.transform.rotation; // 축 회전
			}
        }

        ApplyEvent(dT);
    }

    public bool IsEnd()
    {
        // With fewer than two points this is true from the start, so Update never reads points.
        return index >= curve.points.Count - 1;
    }
}
