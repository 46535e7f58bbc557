/// <summary>
/// Spawned by an EnemyNest from a prefab, and held by EnemyManager.
/// </summary>
public class Enemy : Actor
{
}
