/*
 * On Awake, logs the vertex, UV, triangle-index and normal counts of this object's mesh; triangles
 * counts indices, three per triangle.
 */
using UnityEngine;

public class MeshMeasure : MonoBehaviour
{

    void Awake()
    {
        var mesh = gameObject.GetComponent<MeshFilter>().mesh;
        Debug.Log( mesh.vertices.Length );
        Debug.Log( mesh.uv.Length );
        Debug.Log( mesh.triangles.Length );
        Debug.Log( mesh.normals.Length );
    }

}
