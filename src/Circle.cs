using System;
using UnityEngine;

/// <summary>
/// A circle of radius r around position from its parent.
/// </summary>
[Serializable]
public class Circle : Point
{
    public float r;

    public override Vector2 Closest(Vector2 target)
    {
        Vector2 offset = target - colliderPosition;
        if (offset.magnitude <= r)
            return target;

        return colliderPosition + offset * (r / offset.magnitude);
    }
}
