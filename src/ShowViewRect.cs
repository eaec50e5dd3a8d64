/*
 * While Show is set, draws in white the quadrilateral where rays through the main camera's
 * viewport corners meet the plane y = 0.
 */
using UnityEngine;

public class ShowViewRect : MonoBehaviour {
    public bool Show = true;
    void OnDrawGizmos()
    {

        if (Show)
        {

            Camera cam = Camera.main;
            // Corners run top-left, top-right, bottom-right, bottom-left, so joining neighbours
            // traces the outline.
            Ray[] rays = new Ray[4] {
           cam.ViewportPointToRay(new Vector3(0,1,0)),
           cam.ViewportPointToRay(new Vector3(1,1,0)),
           cam.ViewportPointToRay(new Vector3(1,0,0)),
           cam.ViewportPointToRay(new Vector3(0,0,0)),
       };
            Plane p = new Plane(Vector3.up, new Vector3(0, 0, 0)); //Vector3(0,0,0) 위치 변경
            Vector3[] points = new Vector3[4];
            for (int i = 0; i < 4; i++)
            {
                float f = 0;
                p.Raycast(rays[i], out f);
                points[i] = rays[i].GetPoint(f);
            }

            for (int i = 0; i < 4; i++)
            {
                Gizmos.color = Color.white;
                // (i + 1) % 4 joins the last corner back to the first.
                Gizmos.DrawLine(points[i], points[(i + 1) % 4]);
            }

        }
    }
}
