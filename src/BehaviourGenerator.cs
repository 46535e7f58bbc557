using UnityEngine;

/// <summary>
/// Creates a new GameObject holding one component of type T.
/// </summary>
public static class BehaviourGenerator
{
    public static T Create<T>() where T : Component
    {
        return Create<T>(typeof(T).Name);
    }

    public static T Create<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
