/*
 * Each frame, tests two calculational colliders against each other and a tile collider against a
 * map collider moved by input, then shows both results with OnGUI.
 */
using UnityEngine;

public class CollisionTester : MonoBehaviour
{
    public CalculationalCollider colA;
    public CalculationalCollider colB;

    public MapCollider mapCol;
    public TileCollider tile;

    public CalculationalCollisionResult result;
	public MapCollisionResult   mapResult;

    void Update()
    {
        result = colA.CheckCollision( colB );
        mapResult = tile.CheckCollision ( mapCol, VectorEX.ScaleAs(InputController.crossVector , 0.3f) );
        // Moving mapCol to the push-back position makes the next frame's test start from the
        // resolved spot.
        mapCol.transform.position = mapResult.pushBackPosition;
    }

	void OnGUI()
	{
		GUILayout.Label( result.isHit.ToString() );
		GUILayout.Label( result.hitPoint.x + ":" + result.hitPoint.y );
		GUILayout.Label( mapResult.isHit.ToString() );
		GUILayout.Label( mapResult.pushBackPosition.x + ":" + mapResult.pushBackPosition.y );
	}
}
