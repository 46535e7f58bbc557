/*
 * Places a loaded MapData into the scene under one parent transform. Build creates one mesh
 * GameObject per tile set and at most one Actor per object entry. It also creates one
 * EdgeCollider2D for each enabled move-collision edge: wall edges go on the Wall layer and slope
 * edges on the Slope layer. Along the way it hands the collision data to TileColliderManager and
 * may set MapCommon.playerStartPosition. The nested builders each handle one item and keep no
 * state beyond it.
 */
using UnityEngine;


public class MapBuilder
{
    public static void Build( MapData mapData, Transform parentTransform )
    {
        foreach ( MapTileSetData tileSetData in mapData.tileData.tileSets )
        {
            // The returned GameObject is not kept, because it is already parented under
            // parentTransform.
            new TileBuilder( tileSetData, parentTransform ).Build();
        }

        foreach ( MapObjectData objectData in mapData.objectData.objectDatas )
        {
            new ObjectBuilder( objectData, parentTransform ).Build();
        }

        // This is a static assignment, so the previous map's collision data is replaced rather
        // than merged.
        TileColliderManager.collisionData = mapData.collisionData;
        
        // NameToLayer returns -1 when the layer name does not exist.
        int wallLayer = LayerMask.NameToLayer( "Wall" );
        int slopeLayer = LayerMask.NameToLayer( "Slope" );
        
        // Only moveCollisions become scene colliders; hitCollisions, which still include the edges
        // shared between adjacent tiles, are never built here.
        foreach ( MapTileCollisionData collisionData in mapData.collisionData.moveCollisions )
        {
            Build( collisionData.groundCollider, wallLayer, parentTransform );
            Build( collisionData.ceilingCollider, wallLayer, parentTransform );
            Build( collisionData.leftWallCollider, wallLayer, parentTransform );
            Build( collisionData.rightWallCollider, wallLayer, parentTransform );

            Build( collisionData.groundSlopeCollider, slopeLayer, parentTransform );
            Build( collisionData.ceilingSlopeCollider, slopeLayer, parentTransform );
        }
    }

    /// <summary>
    /// Returns early for disabled edges, so edges turned off during loading create no GameObject.
    /// Otherwise it creates a two-point EdgeCollider2D named Edge on the given layer under the
    /// parent.
    /// </summary>
    private static void Build( EdgeCollisoinData edgeData, int layer, Transform parentTransform )
    {
        if ( !edgeData.enabled )
            return;

        EdgeCollider2D edge = BehaviourGenerator.Create<EdgeCollider2D>( "Edge" );
        edge.points = new Vector2[ 2 ] { edgeData.startPoint, edgeData.endPoint };
        edge.gameObject.layer = layer;
        edge.transform.parent = parentTransform;
    }

    /// <summary>
    /// Builds one GameObject whose single mesh draws every counted tile of one tile set, so each
    /// tile set needs only one renderer.
    /// </summary>
    private class TileBuilder
    {
        private MapTileSetData tileSetData;
        private Transform parentTransform;
        
        private GameObject tileSetObject;

        public TileBuilder( MapTileSetData tileSetData, Transform parentTransform )
        {
            this.tileSetData = tileSetData;
            this.parentTransform = parentTransform;
        }

        /// <summary>
        /// CreateObject must run first, because AddRender and AddMesh add components to
        /// tileSetObject.
        /// </summary>
        public GameObject Build()
        {
            CreateObject();
            AddRender();
            AddMesh();

            return tileSetObject;
        }

        private void CreateObject()
        {
            tileSetObject = new GameObject();
            tileSetObject.name = tileSetData.name;
            tileSetObject.transform.parent = parentTransform;
        }

        private void AddRender()
        {
            Material tileMaterial = Resource.Material.SpriteShader.Instantiate();
            // The texture path is Map/ plus the image name with its extension removed;
            // Resources.Load returns null when no such texture exists.
            Texture2D texture = Resources.Load<Texture2D>( "Map/" + tileSetData.textureName );

            MeshRenderer renderer = tileSetObject.AddComponent<MeshRenderer>();
            renderer.material = tileMaterial;
            renderer.material.mainTexture = texture;
        }

        private void AddMesh()
        {
            MeshFilter meshFilter = tileSetObject.AddComponent<MeshFilter>();

            meshFilter.mesh = new Mesh();
            // Vertices are assigned before triangles, because Unity checks triangle indices
            // against the mesh's current vertex count.
            meshFilter.mesh.vertices = tileSetData.vertices;
            meshFilter.mesh.triangles = CreateTriangles();
            meshFilter.mesh.normals = CreateNormals();
            meshFilter.mesh.uv = tileSetData.uv;
        }

        /// <summary>
        /// Each tile owns four consecutive vertices (bottom-left, top-left, top-right,
        /// bottom-right) and gets two triangles. For example, tile 2 uses vertices 8 to 11 and gets
        /// the index triples 8,9,10 and 10,11,8.
        /// </summary>
        private int[] CreateTriangles()
        {
            int[] triangles = new int[ tileSetData.tileCount * 6 ];
            for ( int i = 0; i < tileSetData.tileCount; i++ )
            {
                int target = i * 6;
                int current = i * 4;

                triangles[ target + 0 ] = 0 + current;
                triangles[ target + 1 ] = 1 + current;
                triangles[ target + 2 ] = 2 + current;

                triangles[ target + 3 ] = 2 + current;
                triangles[ target + 4 ] = 3 + current;
                triangles[ target + 5 ] = 0 + current;
            }

            return triangles;
        }

        /// <summary>
        /// Creates one +z normal per vertex; the array length, tileCount × 4, must match the vertex
        /// array.
        /// </summary>
        private Vector3[] CreateNormals()
        {
            Vector3[] normals = new Vector3[ tileSetData.tileCount * 4 ];
            for ( int i = 0; i < tileSetData.tileCount * 4; i++ )
            {
                normals[ i ] = new Vector3( 0, 0, 1 );
            }
            return normals;
        }
    }

    /// <summary>
    /// Turns one MapObjectData into at most one Actor, driven only by its property keys.
    /// </summary>
    private class ObjectBuilder
    {
        private MapObjectData objectData;
        private Transform parentTransform;
        private int direction;

        private Actor buildedObject;

        public ObjectBuilder( MapObjectData objectData, Transform parentTransform )
        {
            this.objectData = objectData;
            this.parentTransform = parentTransform;
        }

        /// <summary>
        /// GetDirection must run first, because the player start and the enemy nest both read
        /// direction. If an entry has both EventID and EnemyID, the nest built last becomes
        /// buildedObject. An entry with neither places nothing.
        /// </summary>
        public void Build()
        {
            GetDirection();
            GetPlayerStartPosition();
            BuildObject( "Event" );
            BuildEnemy();

            if ( buildedObject != null )
            {
                buildedObject.OuterInitialize( objectData.position, objectData.order );
                buildedObject.SetDirection( direction );
                buildedObject.transform.parent = parentTransform;
            }
        }

        /// <summary>
        /// direction stays 0 when the key is missing or holds anything other than exactly Left or
        /// Right.
        /// </summary>
        private void GetDirection()
        {
            if ( !objectData.properties.ContainsKey( "Direction" ) )
                return;

            switch ( objectData.properties[ "Direction" ] )
            {
                case "Left":
                    direction = -1;
                    break;

                case "Right":
                    direction = 1;
                    break;
            }
        }

        private void GetPlayerStartPosition()
        {
            if ( !objectData.properties.ContainsKey( "Player" ) )
                return;
            // A Player entry only records a position in MapCommon; it creates an object only if it
            // also carries an EventID or EnemyID.
            MapCommon.playerStartPosition = new PlayerPosition( objectData.position, direction );
        }

        private void BuildObject( string objectType )
        {
            if ( !objectData.properties.ContainsKey( objectType + "ID" ) )
                return;

            string objectID = objectData.properties[ objectType + "ID" ];
            // The prefab path is the type, a slash and the ID; for example, EventID 3 gives
            // Event/3.
            buildedObject = PrefabBuilder.Build<Actor>( objectType + "/" + objectID );
        }

        private void BuildEnemy()
        {
            if ( !objectData.properties.ContainsKey( "EnemyID" ) )
                return;

            string enemyID = objectData.properties[ "EnemyID" ];
            // The Enemy loaded from Resources/Enemy is passed to the nest rather than placed
            // itself. The nest is named after the ID, so EnemyID Bat gives BatNest.
            Enemy sampleEnemy = Resources.Load<Enemy>( "Enemy/" + enemyID );

            EnemyNest nest = BehaviourGenerator.Create<EnemyNest>( enemyID + "Nest" );
            nest.OuterInitialize( sampleEnemy, direction );

            buildedObject = nest;
        }
    }
}
