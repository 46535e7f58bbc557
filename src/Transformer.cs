using UnityEngine;

/// <summary>
/// Sets parts of a transform, keeping the rest: z of a position, and each axis of a scale given as NaN.
/// </summary>
public static class Transformer
{
    public static void SetPosition(Transform transform, Vector2 position)
    {
        transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public static void SetPosition(Component component, Vector2 position)
    {
        SetPosition(component.transform, position);
    }

    public static void SetLocalPosition(Transform transform, Vector2 position)
    {
        transform.localPosition = new Vector3(position.x, position.y, transform.localPosition.z);
    }

    public static void SetScale(Transform transform, float x, float y = float.NaN, float z = float.NaN)
    {
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(
            float.IsNaN(x) ? scale.x : x,
            float.IsNaN(y) ? scale.y : y,
            float.IsNaN(z) ? scale.z : z);
    }

    public static void SetScale(Transform transform, Vector2 scale)
    {
        SetScale(transform, scale.x, scale.y);
    }
}
