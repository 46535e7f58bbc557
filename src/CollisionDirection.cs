/// <summary>
/// Names the tile side an edge collider is assigned to: bottom, right, top or left.
/// </summary>
public enum CollisionDirection
{
    Bottom,
    Right,
    Top,
    Left
}
