using UnityEngine;

/// <summary>
/// A cubic Bezier curve through four points: it starts at p0, bends toward p1 and p2 and ends at
/// p3 (the frisbee's flight path).
/// </summary>
public class Bezier
{
    private Vector3 p0;
    private Vector3 p1;
    private Vector3 p2;
    private Vector3 p3;

    public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        this.p0 = p0;
        this.p1 = p1;
        this.p2 = p2;
        this.p3 = p3;
    }

    /// <summary>
    /// The point of the curve at t, from 0 (p0) to 1 (p3).
    /// </summary>
    public Vector3 GetPointAtTime(float t)
    {
        float u = 1f - t;
        return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
    }
}
