/*
 * Extension shortcuts over Unity's GameObject, MonoBehaviour and Component APIs. They clone a
 * prefab (optionally fetching one component from the clone), read MeshFilter or SpriteRenderer
 * components and toggle the renderer. They also destroy the owning GameObject and set position,
 * scale or local position.
 */
using UnityEngine;

public static class GameObjectEx
{
    public static GameObject Instantiate(this GameObject prefab)
    {
        return Object.Instantiate(prefab) as GameObject;
    }

    public static T Instantiate<T>(this GameObject prefab) where T : Component
    {
        // GetComponent yields null when the clone has no T, but the clone still exists in the
        // scene.
        return (Object.Instantiate(prefab) as GameObject).GetComponent<T>();
    }

    public static MeshFilter GetMeshFilter(this GameObject invoker)
    {
        return invoker.GetComponent<MeshFilter>();
    }

    public static MeshFilter GetMeshFilter(this MonoBehaviour invoker)
    {
        return invoker.GetComponent<MeshFilter>();
    }

    public static SpriteRenderer GetSpriteRenderer(this GameObject invoker)
    {
        return invoker.GetComponent<SpriteRenderer>();
    }

    public static SpriteRenderer GetSpriteRenderer(this MonoBehaviour invoker)
    {
        return invoker.GetComponent<SpriteRenderer>();
    }

    public static void SetVisible(this GameObject invoker, bool visible)
    {
        // Only the Renderer's drawing is switched; the GameObject and its scripts stay active.
        invoker.renderer.enabled = visible;
    }

    public static void SetVisible(this MonoBehaviour invoker, bool visible)
    {
        invoker.renderer.enabled = visible;
    }

    public static void Destroy(this GameObject invoker)
    {
        // Object.Destroy defers the actual removal until the end of the current frame.
        Object.Destroy(invoker.gameObject);
    }

    public static void Destroy(this MonoBehaviour invoker)
    {
        Object.Destroy(invoker.gameObject);
    }

    public static void SetPosition(this GameObject invoker, float x, float y, float z)
    {
        invoker.transform.position = new Vector3(x, y, z);
    }

    public static void SetScale(this GameObject invoker, float x, float y, float z)
    {
        invoker.transform.localScale = new Vector3(x, y, z);
    }

    public static void SetLocalPosition(this Component invoker, Vector3 localPosition)
    {
        invoker.transform.localPosition = localPosition;
    }
}
