/*
 * Offsets an object from a base local position along per-axis animation curves scaled by a
 * multiplier, with time normalised to the duration. OnEnable sets a negative start time to produce
 * the delay, and Start captures the base position. After each cycle the base is captured again,
 * and the component disables itself unless looping.
 */
using UnityEngine;

//! 오브젝트이동 스크립트
public class Object_Translate : MonoBehaviour
{
	public bool _loop = false;	//!< 반복
	public float _delay = 0.0f;	//!< 지연

	public float _duration = 1.0f;	//<! 지속시간
	public float _multiplier = 1.0f;	//<! 배수

	public AnimationCurve _curveX = AnimationCurve.Linear( 0.0F, 0.0F, 1.0F, 1.0F );	//<! X축 애니메이션 커브
	public AnimationCurve _curveY = AnimationCurve.Linear( 0.0F, 0.0F, 1.0F, 1.0F );	//<! Y축 애니메이션 커브
	public AnimationCurve _curveZ = AnimationCurve.Linear( 0.0F, 0.0F, 1.0F, 1.0F );	//<! Z축 애니메이션 커브
	public bool _translateX = false;	//!< X축 이동여부
	public bool _translateY = false;	//!< Y축 이동여부
	public bool _translateZ = false;	//!< Z축 이동여부

	float _time = 0.0F;	//!< 시간
	Vector3 _pos;	//!< 위치

	void Start()
	{
		this._pos = gameObject.transform.localPosition;
	}
	
	void Update()
	{
		this._time += (Time.deltaTime / this._duration);
		if(this._time < 0.0F)
		{ return; }
		
		if(this._time > 1.0F)
		{
			this._time = 0.0F;
			// The new base includes the last frame's curve offset, so with the default linear
			// curves each loop moves an enabled axis roughly one multiplier further.
			this._pos = transform.localPosition;

			if (_loop == false)
			{ enabled = false; }
		}

		Vector3 newPosistion = new Vector3(0.0F, 0.0F, 0.0F);
		newPosistion.x = _translateX ? this._curveX.Evaluate(this._time) * this._multiplier : 0.0F;
		newPosistion.y = _translateY ? this._curveY.Evaluate(this._time) * this._multiplier : 0.0F;
		newPosistion.z = _translateZ ? this._curveZ.Evaluate(this._time) * this._multiplier : 0.0F;

		transform.localPosition = this._pos + newPosistion;
	}

	void OnEnable()
	{
		// Example: a delay of 0.5 and a duration of 2 give -0.25, so Update returns early until
		// half a second has passed.
		this._time = -this._delay / this._duration;
	}
}
