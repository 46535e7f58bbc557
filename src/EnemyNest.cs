using UnityEngine;

/// <summary>
/// Keeps an enemy template with a place and a direction, and spawns a copy of it there on each
/// reset.
/// </summary>
public class EnemyNest : Actor
{
    private Enemy template;

    protected override void
    ActorInitialize()
    {
        EnemyNestManager.Add(this);
    }

    public void
    OuterInitialize(Enemy template, int direction)
    {
        this.template = template;
        SetDirection(direction);
    }

    public void
    OuterInitialize(Enemy template, int direction, Vector2 position)
    {
        OuterInitialize(template, direction);
        OuterInitialize(position);
    }

    public void
    Spawn()
    {
        Enemy enemy = (Enemy)Instantiate(template);

        EnemyManager.Add(enemy);
        enemy.OuterInitialize(position.global);
        enemy.SetDirection(direction);
    }
}
