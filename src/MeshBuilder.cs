using UnityEngine;

/// <summary>
/// Builds a quad of a given size centred on the origin.
/// </summary>
public static class MeshBuilder
{
    public static Mesh Build(Vector2 size)
    {
        Mesh mesh = new Mesh();
        mesh.vertices = GetVertices(size);
        mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
        return mesh;
    }

    /// <summary>
    /// The order is bottom-left, top-left, top-right, bottom-right, as the UVs of ResizedCamera are.
    /// </summary>
    public static Vector3[] GetVertices(Vector2 size)
    {
        float x = size.x / 2f;
        float y = size.y / 2f;

        return new Vector3[] {
            new Vector3(-x, -y, 0),
            new Vector3(-x, y, 0),
            new Vector3(x, y, 0),
            new Vector3(x, -y, 0)
        };
    }
}
