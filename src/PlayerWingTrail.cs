/*
 * Draws a trailing line behind a target transform. Each frame the stored points drift along +z, a
 * new head point is added at the target, and each point is held within 0.007 in x of the one
 * before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerWingTrail : MonoBehaviour
{
    public LineRenderer renderer;

    private Transform target;
    private Vector3 vel = new Vector3(0f, 0f, 0.03f);
    /// <summary>
    /// Cap on stored points; after each Update the list holds at most 10.
    /// </summary>
    private int positionNum = 10;
    private List<Vector3> positions = new List<Vector3>();

    public void SetTarget(Transform target)
    {
        this.target = target;
        positions.Clear();
        if (target != null)
        {
            positions.Add(target.transform.position);
        }
    }

    void Update()
    {
        if (positions.Count >= positionNum)
        {
            // At 10 points this removes only the last one, as RemoveRange(9, 1), making room for
            // the new head.
            positions.RemoveRange(positions.Count - 1, positionNum - positions.Count + 1);
        }
        for (int i = 0; i < positions.Count; ++i)
        {
            // The drift is per frame and not scaled by Time.deltaTime.
            positions[i] += vel;
        }
        if (target != null)
        {
            positions.Insert(0, target.transform.position);
        }

        for (int i = 1; i < positions.Count; ++i)
        {
            Vector3 prevPos = positions[i - 1];
            Vector3 currPos = positions[i];

            currPos.x = Mathf.Clamp(currPos.x, prevPos.x - 0.007f, prevPos.x + 0.007f);

            positions[i] = currPos;
        }

        renderer.SetVertexCount(positions.Count);
        for (int i = 0; i < positions.Count; ++i)
        {
            renderer.SetPosition(i, positions[i]);
        }
    }

    public void Disable()
    {
        renderer.enabled = false;
    }

    public void Enable()
    {
        renderer.enabled = true;
    }
}
