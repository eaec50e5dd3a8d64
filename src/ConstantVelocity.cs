/*
 * Moves the object in local space by Velocity units per second, scaled by frame time.
 */
using UnityEngine;

public class ConstantVelocity : MonoBehaviour {

    public Vector3 Velocity;

    void Update()
    {
        transform.localPosition = transform.localPosition + Velocity * Time.deltaTime;
    }
}
