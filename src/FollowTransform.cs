/*
 * Copies the leader's pose one frame late: LateUpdate records it after the leader moves, and the
 * next Update applies it.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

    public Transform leader;
    Vector3 prevPosition;
    Quaternion prevRotation;
    void Start()
    {
        Reset();
    }

    void OnSpawned()
    {
        Reset();
    }

    /// <summary>
    /// Seeds the stored pose so the first Update matches the leader.
    /// </summary>
    void Reset()
    {
        prevPosition = leader.position;
        prevRotation = leader.rotation;
    }

    void Update()
    {
        transform.position = prevPosition;
		transform.rotation = prevRotation;
    }

    void LateUpdate()
    {
        prevPosition = leader.position;
        prevRotation = leader.rotation;
    }
}
