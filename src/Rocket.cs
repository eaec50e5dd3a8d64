/*
 * A bullet that first swings out to one side and then flies along its set direction. SetDirection
 * flips a side flag shared by all rockets and starts the Launch coroutine. When Launch ends it
 * sets isLaunched, and from then on Rotate handles orientation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class Rocket : Bullet
{

    /// <summary>
    /// Static, so consecutive rockets from any launcher alternate between left and right.
    /// </summary>
    protected static bool isLeft = false;
    protected Vector3 direction;
    protected bool isLaunched = false;

    public Transform hitEffect;

    protected float launchDuration = 0.5f;
    protected float launchSpeed = 0.5f;

    protected override void Update() {
        base.Update();
    }

    public override void SetDirection(Vector3 direction) {
        isLeft = !isLeft;
        isLaunched = false;
        StartCoroutine(Launch(direction));
    }
    protected virtual IEnumerator Launch(Vector3 direction) {
        if (tm==null) tm = this.transform;
        bool left = isLeft;
        // The rocket starts moving sideways toward its chosen side, downward and forward; a left
        // rocket starts at (0.5, -0.5, 0.5).
        this.velocity = new Vector3((left ? 1 : -1),-1,1) * launchSpeed;
        tm.forward = this.direction = direction;
        float time = 0f;
        var ease = Interpolate.Ease(Interpolate.EaseType.EaseInSine);
        // Over 0.5 s of fixed steps, x eases to the opposite side, y rises to 0 and z blends to
        // the negative base speed. The model keeps facing the camera throughout.
        while (time < launchDuration) {
            velocity.x = ease(left ? launchSpeed : -launchSpeed, left ? -launchSpeed : launchSpeed, time, launchDuration);
            velocity.y = Mathf.Lerp(-launchSpeed, 0f, time / launchDuration);
            velocity.z = Mathf.Lerp(launchSpeed, -speed, time / launchDuration);
            tm.up = Camera.main.transform.position - tm.position;
            tm.rotation *= Quaternion.LookRotation(-Vector3.forward);
            yield return new WaitForFixedUpdate();
            time += Time.fixedDeltaTime;
        }
        this.velocity.y = 0;
        this.velocity.x = 0;
        isLaunched = true;
        yield break;
    }

    public override void Hit() {
        if (hitEffect != null) GlobalVariables.SpawnEffect(hitEffect, tm.position + new Vector3(0,0.1f,0));
    }

    /// <summary>
    /// Rotate does nothing during the launch, because Launch already sets the orientation on each
    /// step.
    /// </summary>
    protected override void Rotate() {
        if (isLaunched) {
            tm.up = Camera.main.transform.position - tm.position;
            tm.rotation *= Quaternion.LookRotation(this.direction);
        }
    }
}
