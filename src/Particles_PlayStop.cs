/*
 * At start, if a particle system is attached, a coroutine waits for the delay when it is positive.
 * It then plays the system when only the play flag is set, stops it when only the stop flag is
 * set, and otherwise does nothing.
 */
using UnityEngine;
using System.Collections;

//! 파티클 스크립트
public class Particles_PlayStop : MonoBehaviour
{
	public float _delay = 0.0F;	//!< 플레이 시간
	public bool _play = false;	//!< 시작
	public bool _stop = false;	//!< 정지

	ParticleSystem _particleSystem;	//!< 파티클시스템

	//!< 시작
	void Start()
	{
		this._particleSystem = particleSystem;

		if( _particleSystem != null )
		{ StartCoroutine( StopPlay() ); }
	}
	
	//!< 정지플레이
	IEnumerator StopPlay()
	{
		if(_delay > 0)
		{ yield return new WaitForSeconds(_delay); }
		
		if(_particleSystem != null && _play == true && _stop == false)
		{ _particleSystem.Play(); }
		else if( _particleSystem != null && _play == false && _stop == true )
		{ _particleSystem.Stop(); }
	}
}
