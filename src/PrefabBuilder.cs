using UnityEngine;

/// <summary>
/// Builds an instance of the prefab at a resource path.
/// </summary>
public static class PrefabBuilder
{
	public static GameObject Build(string path)
	{
		return Resources.Load<GameObject>(path).Instantiate();
	}

	public static T Build<T>(string path) where T : Component
	{
		return Resources.Load<GameObject>(path).Instantiate<T>();
	}
}
