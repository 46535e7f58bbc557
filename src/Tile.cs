/*
 * Turns a tileset slice into a template tile and stamps positioned copies of it onto the map.
 * Reserve fills a template with its sprite and property, builds a scaled SpriteRenderer child and,
 * for colliding tiles, adds ground collision components plus one edge collider per collision
 * point. Instantiate clones that template, re-links the clone's property, view and collision,
 * places and sorts it, and registers its collider by grid cell. It then spawns any player start,
 * enemy nest, pickup item or game event the property asks for.
 */
using UnityEngine;

public class Tile : ManagedBehaviour
{
    public TileProperty property
    {
        get { return data.property; }
    }
    public GroundCollisionBehaviour collision
    {
        get { return data.collision; }
    }
    public bool visible
    {
        get { return data.view.enabled; }
        set { data.view.enabled = value; }
    }
    public Vector2 position
    { 
        get { return gameObject.transform.position; }
    }
    /// <summary>
    /// Backs the public properties; view stays null until a ReserveView step has run, so reading or
    /// setting visible before then dereferences null.
    /// </summary>
    private Data data = new Data();

    private class Data
    {
        public Sprite sprite;
        public SpriteRenderer view;
        public TileProperty property;
        public GroundCollisionBehaviour collision;
    }
    /// <summary>
    /// Prepares this tile as a template; the view is built before the collision, and collision
    /// stays null when the property has no collision.
    /// </summary>
    public void Reserve(Sprite sprite, TileProperty property)
    {
        data.sprite = sprite;
        data.property = property;
        new ReserveView(this);
        new ReserveCollision(this);
    }
    /// <summary>
    /// Destroys the sprite reserved for this tile, if any, before destroying the tile itself.
    /// </summary>
    protected override void AfterStop()
    {
        if (data.sprite != null)
            Destroy(data.sprite);
        DoDestroy();
    }

    /// <summary>
    /// Builds the tile's SpriteRenderer child; the steps run in constructor order because each
    /// later step uses the view made by CreateView.
    /// </summary>
    private class ReserveView
    {
        private Tile parent = null;
        private SpriteRenderer view = null;
        public ReserveView(Tile parent)
        {
            this.parent = parent;

            CreateView();
            SetVisual();
            SetScale();
            Finish();
        }
        private void CreateView()
        {
            view = Resource.Prefab.Sprite.Build<SpriteRenderer>();
        }          
        private void SetVisual()
        {
            view.sprite = parent.data.sprite;
        }
        private void SetScale()
        {
            // A SpriteScale of 2, for example, gives a local scale of 0.5 on both axes.
            float scale = 1.0f / GameCommon.SpriteScale;
            Transformer.SetScale(view.transform, scale, scale);
        }
        private void Finish()
        {
            parent.AddChildComponent(view);
            parent.data.view = view;
        }
    }

    /// <summary>
    /// Adds a rectangle collider and one edge per collision point, each edge assigned to a side of
    /// GroundCollisionBehaviour.
    /// </summary>
    private class ReserveCollision
    {
        private Tile parent = null;
        private GroundCollisionBehaviour collision = null;

        public ReserveCollision(Tile parent)
        {
            this.parent = parent;

            if (parent.data.property.hasCollision == false)
                return;

            // CreateCollision must run first because AttachCollider writes into the collision
            // behaviour it creates.
            CreateCollision();
            InitializeEdges();
        }
        private void CreateCollision()
        {
            collision = parent.gameObject.AddComponent<GroundCollisionBehaviour>();

            var collider = parent.gameObject.AddComponent<CalculationalCollider>();
            // The rectangle is pivoted at bottom centre, matching the (0.5, 0) sprite pivot set in
            // TileSet.
            collider.rectangleColliders.Add
            (
                new Rectangle(16.0f, 16.0f, 0.0f, 0.0f, Rectangle.Pivot.BottomCenter, parent.transform)
            );
        }
        private void InitializeEdges()
        {
            // Each point starts one edge, so N points give N edges forming a closed outline.
            for (int i = 0; i < parent.data.property.collisionPoints.Length; i++)
            {
                EdgeCollider2D newEdge = CreateEdge();
                SetEdgePoints(newEdge, i);
                AttachCollider(newEdge, i);
            }
        }
        private EdgeCollider2D CreateEdge()
        {
            EdgeCollider2D newEdge = BehaviourGenerator.Create<EdgeCollider2D>("Edge");

            Transformer.SetLocalPosition(newEdge.transform, Vector2.zero);
            Transformer.SetScale(newEdge.transform, Vector2.one);
            parent.AddChildComponent(newEdge);

            return newEdge;
        }
        private void SetEdgePoints(EdgeCollider2D edge, int index)
        {
            // Points are measured from the tile's left edge; shifting by half the scaled tile
            // width makes them relative to the bottom-centre pivot.
            Vector2 offset = new Vector2(-MapCommon.scaledTileSize.x / 2.0f, 0.0f);
            Vector2 point = parent.data.property.collisionPoints[index].ScaleAs(MapCommon.tileSize).ScaleAs(GameCommon.SpriteScale) + offset;
            Vector2 nextPoint = GetEndPoint(index) + offset;

            SetEdgeLayer(edge, point, nextPoint);

            edge.points = new Vector2[] { point, nextPoint };
        }
        /// <summary>
        /// Returns the following point, wrapping the last index back to point 0; with four points
        /// the edges run 0 to 1, 1 to 2, 2 to 3 and 3 to 0.
        /// </summary>
        private Vector2 GetEndPoint(int index)
        {
            if (index < parent.data.property.collisionPoints.Length - 1)
                return parent.data.property.collisionPoints[index + 1].ScaleAs(MapCommon.tileSize).ScaleAs(GameCommon.SpriteScale);

            return parent.data.property.collisionPoints[0].ScaleAs(MapCommon.tileSize).ScaleAs(GameCommon.SpriteScale);
        }
        private void SetEdgeLayer(EdgeCollider2D edge, Vector2 startPoint, Vector2 endPoint)
        {
            string layerName = string.Empty;

            // Uses exact float comparison: an edge that changes in both x and y, such as (0,0) to
            // (16,16), is a slope; a purely horizontal or vertical edge is a wall.
            if (startPoint.x != endPoint.x && startPoint.y != endPoint.y)
                layerName = "Slope";
            else
                layerName = "Wall";

            edge.gameObject.layer = LayerMask.NameToLayer(layerName);
        }
        private void AttachCollider(EdgeCollider2D edge, int index)
        {
            // collisionDirections needs an entry for every collision-point index; if two edges
            // share a direction, the later one overwrites the slot.
            switch (parent.data.property.collisionDirections[index])
            {
                case CollisionDirection.Bottom:
                    collision.bottomCollider = edge.gameObject;
                    break;

                case CollisionDirection.Right:
                    collision.rightCollider = edge.gameObject;
                    break;

                case CollisionDirection.Top:
                    collision.topCollider = edge.gameObject;
                    break;

                case CollisionDirection.Left:
                    collision.leftCollider = edge.gameObject;
                    break;
            }
        }
    }
    /// <summary>
    /// Clones this template at a grid position with the given sorting order; all the work happens
    /// in the InstanceGenerator constructor.
    /// </summary>
    public Tile Instantiate(Vector2 position, int order)
    {
        InstanceGenerator generator = new InstanceGenerator(this, position, order);
        return generator.obj;
    }
    private class InstanceGenerator
    {
        private Tile parent = null;
        private Vector2 position = Vector2.zero;
        private int order = 0;

        public InstanceGenerator(Tile parent, Vector2 position, int order)
        {
            this.parent = parent;
            this.position = position;
            this.order = order;

            // The clone must exist before it is reserved, and its property must be set before
            // InstantiateObject reads the has flags.
            InstantiateTile();
            ReserveInstance();
            InstantiateObject();
        }
        public Tile obj { get; private set; }
        private void InstantiateTile()
        {
            obj = GameObjectEx.Instantiate<Tile>(parent.gameObject);
        }
        private void ReserveInstance()
        {
            ReserveProperty();
            ReservePosition();
            // Must run before ReserveLayer, which writes the sorting settings onto the renderer
            // found here.
            ReserveView();
            ReserveLayer();
            ReserveCollision();
        }
        private void ReserveProperty()
        {
            obj.data.property = parent.property;
        }
        private void ReserveLayer()
        {
            obj.data.view.sortingLayerName = "MapLayer";
            obj.data.view.sortingOrder = order;
        }
        private void ReservePosition()
        {
            // Converts grid coordinates to world position by scaling with tileSize and then
            // SpriteScale.
            Transformer.SetPosition(obj, position.ScaleAs(MapCommon.tileSize).ScaleAs(GameCommon.SpriteScale));
        }
        private void ReserveView()
        {
            obj.data.view = obj.GetComponentInChildren<SpriteRenderer>();
        }
        private void ReserveCollision()
        {
            if (obj.property.hasCollision == false)
                return;

            obj.data.collision = obj.GetComponent<GroundCollisionBehaviour>();
            // The collider is registered under the integer grid cell, not the world position.
            TileCollisionManager.Add(obj.GetComponent<CalculationalCollider>(), new IntVector2(position));
        }
        private void InstantiateObject()
        {
            InstantiatePlayer();
            InstantiateEnemy();
            InstantiateItem();
            InstantiateEvent();
        }
        private void InstantiatePlayer()
        {
            if (obj.property.hasPlayer == false)
                return;

            // Each tile with hasPlayer overwrites the shared start position, so the last such tile
            // instantiated wins.
            MapCommon.playerStartPosition = new PlayerPosition(position.ScaleAs(MapCommon.tileSize).ScaleAs(GameCommon.SpriteScale), obj.property.playerDirection);
        }
        private void InstantiateEnemy()
        {
            if (obj.property.hasEnemy == false)
                return;

            string enemyID = obj.property.enemyID;
            Enemy enemyPrefab = Resources.Load<Enemy>("Enemy/" + enemyID);
            EnemyNest enemyNest = BehaviourGenerator.Create<EnemyNest>(enemyID + "Nest");
            // Enemy, item and event spawns receive the position scaled by tileSize only, without
            // the SpriteScale factor applied to the tile itself.
            enemyNest.OuterInitialize(enemyPrefab, obj.property.enemyDirection, position.ScaleAs(MapCommon.tileSize));
        }
        private void InstantiateItem()
        {
            if (obj.property.hasItem == false)
                return;

            string itemID = obj.property.itemID;
            PickupItem item = PrefabBuilder.Build<PickupItem>("PickupItem/" + itemID);
            item.OuterInitialize(position.ScaleAs(MapCommon.tileSize));
        }
        private void InstantiateEvent()
        {
            if (obj.property.hasEvent == false)
                return;

            string eventID = obj.property.eventID;
            GameEvent eventObject = PrefabBuilder.Build<GameEvent>("Event/" + eventID);
            eventObject.OuterInitialize(position.ScaleAs(MapCommon.tileSize));
        }
    }
}
