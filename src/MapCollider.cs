using UnityEngine;

/// <summary>
/// A box of size that the map's edges stop; its bottom centre is the transform's position, as
/// with tiles and sprites.
/// </summary>
public class MapCollider : MonoBehaviour
{
    public Vector2 size;
}
