/*
 * Parses one tileset entry of a map JSON, loads its image from Resources and slices it into
 * template tiles, one per tile-sized cell. Setup runs in a fixed order: gid, image name and size,
 * texture, tiles, then deactivation. NotContains and GetTile let TileGenerator pick a set and map
 * a global ID to a local index by subtracting firstgid.
 */
using GalriVan;
using UnityEngine;

public class TileSet : ManagedBehaviour
{
    private Data data = new Data();

    private class Data
    {
        public int firstgid;
        public string imageName;
        public IntVector2 imageSize;
        public Texture2D tileTexture;
        public Tile[] tiles;
    }
    public void Reserve(JSONObject jsonObject)
    {
        new ReserveImplements(this, jsonObject);
    }
    protected override void AfterStop()
    {
        Clear();
        DoDestroy();
    }
    /// <summary>
    /// Checks only the lower bound; an ID past this set's last tile still counts as contained, so
    /// sets with a higher firstgid must be tried first.
    /// </summary>
    public bool NotContains(int tileID)
    {
        return tileID < data.firstgid;
    }
    /// <summary>
    /// With firstgid 65, ID 70 reads tiles[5].
    /// </summary>
    public Tile GetTile(int id)
    {
        return data.tiles[id - data.firstgid];
    }

    private class ReserveImplements
    {
        private TileSet parent = null;
        private JSONObject jsonObject = null;

        public ReserveImplements(TileSet parent, JSONObject jsonObject)
        {
            this.parent = parent;
            this.jsonObject = jsonObject;

            ReserveFirstGid();
            ReserveImageName();
            ReserveImageSize();
            ReserveTexture();
            ReserveTiles();
            ReserveGameObject();
        }
        private void ReserveFirstGid()
        {
            parent.data.firstgid = jsonObject.GetInt("firstgid").value;
        }
        private void ReserveImageName()
        {
            JSONString imageFullName = jsonObject.GetString("image");
            // Keeps the text before the first dot, so the image name without extension becomes the
            // Resources path under Map/.
            string imageName = imageFullName.value.Split('.')[0];
            parent.data.imageName = imageName;
        }
        private void ReserveImageSize()
        {
            int width = jsonObject.GetInt("imagewidth").value;
            int height = jsonObject.GetInt("imageheight").value;
            parent.data.imageSize = new IntVector2(width, height);
        }
        private void ReserveTexture()
        {
            parent.data.tileTexture = Resources.Load<Texture2D>(string.Format("Map/{0}", parent.data.imageName));
        }
        private void ReserveTiles()
        {
            new ReserveTilesImplements(parent, jsonObject);
        }
        private void ReserveGameObject()
        {
            // Deactivates the set after its template tiles are built; placed tiles are clones made
            // through Tile.Instantiate.
            parent.gameObject.SetActive(false);
        }

        private class ReserveTilesImplements
        {
            private TileSet parent = null;
            private JSONObject jsonObject = null;
            private IntVector2 tileCount;

            public ReserveTilesImplements(TileSet parent, JSONObject jsonObject)
            {
                this.parent = parent;
                this.jsonObject = jsonObject;

                ReserveTileCount();
                ReserveTiles();
            }
            private void ReserveTileCount()
            {
                // Integer division drops partial cells; a 100x64 image with 16x16 tiles gives 6x4
                // tiles.
                int width = parent.data.imageSize.x / MapCommon.tileSize.x;
                int height = parent.data.imageSize.y / MapCommon.tileSize.y;
                tileCount = new IntVector2(width, height);
            }
            private void ReserveTiles()
            {
                parent.data.tiles = new Tile[tileCount.x * tileCount.y];
                int index = 0;

                // Row-major from the image top, so index = y * tileCount.x + x, the local ID used
                // by GetTile and tileproperties.
                for (int y = 0; y < tileCount.y; y++)
                {
                    for (int x = 0; x < tileCount.x; x++)
                    {
                        ReserveTile(x, y, index);
                        index++;
                    }
                }
            }
            private void ReserveTile(int x, int y, int index)
            {
                Sprite currentSprite = InitializeSprite(x, y);
                TileProperty currentProperty = InitializeProperty(index);

                CreateTile(currentSprite, currentProperty, index);
            }
            private Sprite InitializeSprite(int x, int y)
            {
                Rect tileRect = new Rect();
                tileRect.x = MapCommon.tileSize.x * x;
                // Texture rects start at the bottom-left, so rows are flipped; row 0 of a
                // 64-pixel-high image with 16-pixel tiles starts at rect.y 48.
                tileRect.y = parent.data.imageSize.y - MapCommon.tileSize.y * (y + 1);
                tileRect.width = MapCommon.tileSize.x;
                tileRect.height = MapCommon.tileSize.y;

                // Bottom-centre pivot and 1/SpriteScale pixels per unit, which the edge offset and
                // rectangle pivot in Tile rely on.
                return Sprite.Create(parent.data.tileTexture, tileRect, new Vector2(0.5f, 0.0f), 1.0f / GameCommon.SpriteScale);
            }
            /// <summary>
            /// Properties are keyed by the local index as a string; a missing table or entry yields
            /// a default TileProperty.
            /// </summary>
            private TileProperty InitializeProperty(int index)
            {
                if (jsonObject.HasKey("tileproperties") == false)
                    return new TileProperty();

                JSONObject tileProperties = jsonObject.GetObj("tileproperties");

                if (tileProperties.HasKey(index.ToString()) == false)
                    return new TileProperty();

                JSONObject jsonProperty = tileProperties.GetObj(index.ToString());

                return new TileProperty(jsonProperty);
            }
            private void CreateTile(Sprite currentSprite, TileProperty currentProperty, int index)
            {
                Tile currentTile = BehaviourGenerator.Create<Tile>();
                currentTile.Reserve(currentSprite, currentProperty);
                parent.AddChildBehaviour(currentTile);
                parent.data.tiles[index] = currentTile;
            }
        }
    }
}
