/*
 * Pooled critical-hit marker. Show activates it at a small random offset from a target and plays
 * its animation, and Update hands it back to the "HUD" pool once playback stops. Init runs lazily,
 * so Show works even before Start has run.
 */
using System;
using UnityEngine;
public class EnemyHUDCritical : MonoBehaviour
{
    private const float lifeTime = 1.0f;

    private UnitHUD hud;

    private Transform tm;

    private bool isInit;

    public Animation anim;
	
	Vector3 position;
    float currentLifeTime;

    void Start()
    {
        if (isInit == false)
            Init();
    }

    void Init()
    {
        hud = GetComponent<UnitHUD>();
        tm = transform;
        transform.localScale = Vector3.one;
        isInit = true;
    }

    void Update()
    {
        if (anim.isPlaying == false)
        {
            PoolManager.Pools["HUD"].Despawn(tm);
        }
    }

    public void Show(Transform target)
    {
        if (isInit == false)
            Init();

        gameObject.SetActive(true);
		hud.SetPosition(target, new Vector3(UnityEngine.Random.Range(-0.08f,0.08f),UnityEngine.Random.Range(-0.08f,0.08f),0));
        hud.target = null;//재사용 될 경우 없어지기 때문에

        anim.Play();
    }
}
