internal partial class PieceBoardLayout : IBoardLayout
{
    /// <summary>
    /// One color per region, picked by `materials[piece.Region]`, so region 0 is cyan, region 1
    /// yellow and region 2 white.
    /// </summary>
    private readonly UnityEngine.Color[] colors = new UnityEngine.Color[]
    {
        UnityEngine.Color.cyan,
        UnityEngine.Color.yellow,
        UnityEngine.Color.white
    };
    /// <summary>
    /// Piece count for each shape, indexed by the shape number assigned in the constructor's four
    /// blocks. Together they give 8 + 14 + 10 + 1 = 33 pieces.
    /// </summary>
    private readonly int[] pieceCounts = new int[]
    {
        8,
        14,
        10,
        1
    };
    /// <summary>
    /// Local anchor offsets per shape, shared by reference by every piece of that shape. For shape
    /// 0, `(1 - sqrt3/2) * 480` is about 64.3, so its anchors sit at (0, ±64.3). Shape 3 has none.
    /// </summary>
    private readonly UnityEngine.Vector2[][] pieceAnchors = new UnityEngine.Vector2[][]
    {
        new UnityEngine.Vector2[]
        {
            (1f - sqrt3 / 2f) * radius * UnityEngine.Vector2.up,
            (1f - sqrt3 / 2f) * radius * UnityEngine.Vector2.down
        },
        new UnityEngine.Vector2[]
        {
            radius / 4f * UnityEngine.Vector2.left,
            new UnityEngine.Vector2(radius / 4f, (1f - sqrt3 / 2f) * radius),
            new UnityEngine.Vector2(radius / 4f, (sqrt3 / 2f - 1f) * radius)
        },
        new UnityEngine.Vector2[]
        {
            smallRadius / 2f * UnityEngine.Vector2.right,
            new UnityEngine.Vector2(smallRadius / 2f - smallRadius / sqrt2, smallRadius / sqrt2),
            new UnityEngine.Vector2(smallRadius / 2f - smallRadius / sqrt2, -smallRadius / sqrt2)
        },
        new UnityEngine.Vector2[0]
    };

    /// <summary>
    /// Static readonly fields initialize in text order before any instance, so `smallRadius` must
    /// stay below `radius`, `sqrt6` and `sqrt2`. Moved above them, it would read zeros.
    /// </summary>
    private static readonly float sqrt2 = UnityEngine.Mathf.Sqrt(2f);
    private static readonly float sqrt3 = UnityEngine.Mathf.Sqrt(3f);
    private static readonly float sqrt6 = UnityEngine.Mathf.Sqrt(6f);
    private static readonly float radius = 480f;
    /// <summary>
    /// `480 * (2.449 - 1.414) / 2` is about 248.5.
    /// </summary>
    private static readonly float smallRadius = radius * (sqrt6 - sqrt2) / 2f;
    /// <summary>
    /// Vertical shift added to every guide circle and vertex point, so the whole board sits 20
    /// units lower.
    /// </summary>
    private static readonly float dy = -20f;

    public PieceBoardLayout()
    {
        // Requires the main camera to carry a `BoardCamera` whose `pieceParent` is set; every
        // piece is parented under that transform.
        UnityEngine.RectTransform board = UnityEngine.Camera.main.GetComponent<BoardCamera>().pieceParent;
        UnityEngine.Shader shader = UnityEngine.Shader.Find("Unlit/piece");
        pieces = new System.Collections.Generic.List<Piece>();
        // Two small circles of radius about 248.5 centered at (∓415.7, 220), plus the big circle
        // of radius 480 centered at (0, -20). The distance from (0, -20) to (415.7, 220) is
        // `sqrt(415.7² + 240²)`, which is 480, so each small center lies on the big circle's rim.
        guideCircles = new BoardRegion[]
        {
            new BoardRegion(-radius * sqrt3 / 2f, radius / 2f + dy, smallRadius, 3, 0f),
            new BoardRegion(radius * sqrt3 / 2f, radius / 2f + dy, smallRadius, 3, 0f),
            new BoardRegion(0f, dy, radius, 6, 0f)
        };
        // Called only once `guideCircles` is assigned.
        InitializeRegions();
        // Pieces in region 0 or 1 pass only while inside their own small circle. Region 2 pieces
        // pass while outside both small circles; the big circle is not tested.
        pieceFilter = (Piece p) => p.Region < 2 ? guideCircles[p.Region].Contains(p.transform.localPosition) : !guideCircles[0].Contains(p.transform.localPosition) && !guideCircles[1].Contains(p.transform.localPosition);

        // Reused by all four shape blocks. Each block stores new `Material` objects in the slots
        // rather than changing the old ones, so images built earlier keep their own materials.
        UnityEngine.Material[] materials = new UnityEngine.Material[colors.Length];
        vertexGroups = new System.Collections.Generic.List<PointSet>();
        System.Collections.Generic.List<UnityEngine.Vector3> points;
        // For shape 0 this is `(2 - 1.732) * 480`, about 128.6. It sets both the piece rect size
        // and the shader `_Line` value `1/size`.
        float size = (2f - sqrt3) * radius;

        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new UnityEngine.Material(shader);
            materials[i].SetColor("_Color", colors[i]);
            materials[i].SetFloat("_Line", 1f / size);
            materials[i].SetVector("_Circle1", new UnityEngine.Vector4(-1f - sqrt3 / 2f, 0f, (sqrt6 + sqrt2) / 2f, 1f));
            materials[i].SetVector("_Circle2", new UnityEngine.Vector4(1f + sqrt3 / 2f, 0f, (sqrt6 + sqrt2) / 2f, 1f));
        }
        // Each of the four blocks follows the same order: set `size`, rebuild the three materials,
        // create the pieces, then append a `PointSet`. A piece's `GroupIndex` equals the position
        // of its block's `PointSet` in `vertexGroups`.
        for (int i = 0; i < pieceCounts[0]; i++)
        {
            // Names come from `pieces.Count`, so they run `piece0` to `piece32` across all blocks
            // rather than restarting per shape.
            UnityEngine.GameObject pieceObject = new UnityEngine.GameObject(
                string.Format("piece{0}", pieces.Count),
                new System.Type[]
                {
                    typeof(UnityEngine.RectTransform),
                    typeof(Piece),
                    typeof(UnityEngine.UI.Image)
                });
            // Passing false keeps the local transform values rather than preserving a world
            // position, as usual for UI children.
            pieceObject.transform.SetParent(board, false);
            ((UnityEngine.RectTransform)pieceObject.transform).sizeDelta = size * UnityEngine.Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            // Indices 0–2 go to region 0, 3–5 to region 1, and the rest to region 2. For 8 pieces
            // that gives 3, 3 and 2.
            piece.Region = i < 3 ? 0 : (i < 6 ? 1 : 2);
            piece.Shape = 0;
            piece.GroupIndex = 0;
            piece.Anchors = pieceAnchors[0];
            UnityEngine.UI.Image image = pieceObject.GetComponent<UnityEngine.UI.Image>();
            image.material = materials[piece.Region];
            // Keeps the piece images from catching UI pointer raycasts.
            image.raycastTarget = false;
            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet()
        {
            Symmetry = 2,
            Points = new System.Collections.Generic.List<UnityEngine.Vector3>()
        });
        points = vertexGroups[0].Points;
        for (int i = 0; i < 6; i++)
        {
            // The x and y come from a point 415.7 from the board center, shifted by `dy`. The z
            // carries the angle passed to `FromAngle` plus 90: 90, 150, …, 390.
            points.Add(radius * sqrt3 / 2f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * i) + new UnityEngine.Vector3(0f, dy, 60 * i + 90));
        }
        // Two extra points 720 from the center at 30 and 150, with z set to that same angle.
        points.Add(radius * 1.5f * (UnityEngine.Vector3)UnitCircle.FromAngle(30f) + new UnityEngine.Vector3(0f, dy, 30f));
        points.Add(radius * 1.5f * (UnityEngine.Vector3)UnitCircle.FromAngle(150f) + new UnityEngine.Vector3(0f, dy, 150f));
        // Runs after every point of group 0 is added, so duplicates are removed from the full
        // list.
        vertexGroups[0].RemoveDuplicates();

        // Shape 1 pieces are 240 units square.
        size = radius / 2f;
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new UnityEngine.Material(shader);
            materials[i].SetColor("_Color", colors[i]);
            materials[i].SetFloat("_Line", 1f / size);
            materials[i].SetVector("_Circle1", new UnityEngine.Vector4(1.5f, 0f, sqrt6 - sqrt2, -1f));
            materials[i].SetVector("_Circle2", new UnityEngine.Vector4(.5f, -sqrt3, 2f, 1f));
            materials[i].SetVector("_Circle3", new UnityEngine.Vector4(.5f, sqrt3, 2f, 1f));
        }
        for (int i = 0; i < pieceCounts[1]; i++)
        {
            UnityEngine.GameObject pieceObject = new UnityEngine.GameObject(
                string.Format("piece{0}", pieces.Count),
                new System.Type[]
                {
                    typeof(UnityEngine.RectTransform),
                    typeof(Piece),
                    typeof(UnityEngine.UI.Image)
                });
            pieceObject.transform.SetParent(board, false);
            ((UnityEngine.RectTransform)pieceObject.transform).sizeDelta = size * UnityEngine.Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            // Same split as shape 0; of the 14 pieces, 8 end up in region 2.
            piece.Region = i < 3 ? 0 : (i < 6 ? 1 : 2);
            piece.Shape = 1;
            piece.GroupIndex = 1;
            piece.Anchors = pieceAnchors[1];
            UnityEngine.UI.Image image = pieceObject.GetComponent<UnityEngine.UI.Image>();
            image.material = materials[piece.Region];
            image.raycastTarget = false;
            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet()
        {
            Symmetry = 1,
            Points = new System.Collections.Generic.List<UnityEngine.Vector3>()
        });
        points = vertexGroups[1].Points;
        for (int i = 0; i < 6; i++)
        {
            // Each of the six directions gives two points 120 units (`radius/4`) to either side of
            // the 415.7 point. The z is the direction angle −90 or +90, paired with the opposite
            // side's offset.
            points.Add(radius * sqrt3 / 2f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * i) + radius / 4f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * i + 90) + new UnityEngine.Vector3(0f, dy, 60 * i - 90));
            points.Add(radius * sqrt3 / 2f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * i) + radius / 4f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * i - 90) + new UnityEngine.Vector3(0f, dy, 60 * i + 90));
        }
        // Two extra points 600 from the center at 30 and 150.
        points.Add(radius * 1.25f * (UnityEngine.Vector3)UnitCircle.FromAngle(30f) + new UnityEngine.Vector3(0f, dy, 30f));
        points.Add(radius * 1.25f * (UnityEngine.Vector3)UnitCircle.FromAngle(150f) + new UnityEngine.Vector3(0f, dy, 150f));

        // About 1.414 × 248.5, so shape 2 pieces are roughly 351.4 units square.
        size = sqrt2 * smallRadius;
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new UnityEngine.Material(shader);
            materials[i].SetColor("_Color", colors[i]);
            materials[i].SetFloat("_Line", 1f / size);
            materials[i].SetVector("_Circle1", new UnityEngine.Vector4((sqrt3 + 1f + sqrt2) / 4f, (3f + sqrt3) / 4f, (sqrt3 + 1f) / 2f, -1f));
            materials[i].SetVector("_Circle2", new UnityEngine.Vector4((sqrt3 + 1f + sqrt2) / 4f, -(3f + sqrt3) / 4f, (sqrt3 + 1f) / 2f, -1f));
            materials[i].SetVector("_Circle3", new UnityEngine.Vector4(sqrt2 / 4f, 0f, sqrt2 / 2f, 1f));
        }
        for (int i = 0; i < pieceCounts[2]; i++)
        {
            UnityEngine.GameObject pieceObject = new UnityEngine.GameObject(
                string.Format("piece{0}", pieces.Count),
                new System.Type[]
                {
                    typeof(UnityEngine.RectTransform),
                    typeof(Piece),
                    typeof(UnityEngine.UI.Image)
                });
            pieceObject.transform.SetParent(board, false);
            ((UnityEngine.RectTransform)pieceObject.transform).sizeDelta = size * UnityEngine.Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            // Of the 10 pieces, 3 go to region 0, 3 to region 1 and 4 to region 2.
            piece.Region = i < 3 ? 0 : (i < 6 ? 1 : 2);
            piece.Shape = 2;
            piece.GroupIndex = 2;
            piece.Anchors = pieceAnchors[2];
            UnityEngine.UI.Image image = pieceObject.GetComponent<UnityEngine.UI.Image>();
            image.material = materials[piece.Region];
            image.raycastTarget = false;
            pieces.Add(piece);
        }

        vertexGroups.Add(new PointSet()
        {
            Symmetry = 1,
            Points = new System.Collections.Generic.List<UnityEngine.Vector3>()
        });
        points = vertexGroups[2].Points;
        for (int i = 0; i < 6; i++)
        {
            // Six points about 355.8 (480 − 124.3) from the center, at 30, 90, …, 330, with z
            // equal to that angle.
            points.Add((radius - smallRadius / 2f) * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * i + 30) + new UnityEngine.Vector3(0f, dy, 60 * i + 30));
        }
        // Points near the right small circle, at x ≈ 415.7 + 107.6 and y ≈ 240 − 62.1 − 20, then
        // straight above its center at y ≈ 240 + 124.3 − 20.
        points.Add(new UnityEngine.Vector3(radius * sqrt3 / 2f + smallRadius * sqrt3 / 4f, radius / 2f - smallRadius / 4f + dy, 150f));
        points.Add(new UnityEngine.Vector3(radius * sqrt3 / 2f, radius / 2f + smallRadius / 2f + dy, 270f));
        // Mirror of the previous two points across the y axis. The 150 becomes 30, and the
        // vertical 270 is kept.
        points.Add(new UnityEngine.Vector3(-radius * sqrt3 / 2f - smallRadius * sqrt3 / 4f, radius / 2f - smallRadius / 4f + dy, 30f));
        points.Add(new UnityEngine.Vector3(-radius * sqrt3 / 2f, radius / 2f + smallRadius / 2f + dy, 270f));

        // `960 * 0.732`, about 702.8 units square, for the single shape 3 piece.
        size = radius * 2 * (sqrt3 - 1f);
        for (int i = 0; i < colors.Length; i++)
        {
            materials[i] = new UnityEngine.Material(shader);
            materials[i].SetColor("_Color", colors[i]);
            materials[i].SetFloat("_Line", 1f / size);
            materials[i].SetVector("_Circle1", new UnityEngine.Vector4(0f, (sqrt3 + 1f) / 4f, sqrt2 / 4f, -1f));
            materials[i].SetVector("_Circle2", new UnityEngine.Vector4((sqrt3 + 3f) / 8f, (sqrt3 + 1f) / 8f, sqrt2 / 4f, -1f));
            materials[i].SetVector("_Circle3", new UnityEngine.Vector4((sqrt3 + 3f) / 8f, -(sqrt3 + 1f) / 8f, sqrt2 / 4f, -1f));
            materials[i].SetVector("_Circle4", new UnityEngine.Vector4(0f, -(sqrt3 + 1f) / 4f, sqrt2 / 4f, -1f));
            materials[i].SetVector("_Circle5", new UnityEngine.Vector4(-(sqrt3 + 3f) / 8f, -(sqrt3 + 1f) / 8f, sqrt2 / 4f, -1f));
            materials[i].SetVector("_Circle6", new UnityEngine.Vector4(-(sqrt3 + 3f) / 8f, (sqrt3 + 1f) / 8f, sqrt2 / 4f, -1f));
        }
        for (int i = 0; i < pieceCounts[3]; i++)
        {
            UnityEngine.GameObject pieceObject = new UnityEngine.GameObject(
                string.Format("piece{0}", pieces.Count),
                new System.Type[]
                {
                    typeof(UnityEngine.RectTransform),
                    typeof(Piece),
                    typeof(UnityEngine.UI.Image)
                });
            pieceObject.transform.SetParent(board, false);
            ((UnityEngine.RectTransform)pieceObject.transform).sizeDelta = size * UnityEngine.Vector2.one;
            Piece piece = pieceObject.GetComponent<Piece>();
            // The one shape 3 piece is placed in region 2 directly instead of by index.
            piece.Region = 2;
            piece.Shape = 3;
            piece.GroupIndex = 3;
            piece.Anchors = pieceAnchors[3];
            UnityEngine.UI.Image image = pieceObject.GetComponent<UnityEngine.UI.Image>();
            image.material = materials[piece.Region];
            image.raycastTarget = false;
            pieces.Add(piece);
        }

        // One point with symmetry 6 at (0, −20, 0), the big circle's center, with z = 0.
        vertexGroups.Add(new PointSet()
        {
            Symmetry = 6,
            Points = new System.Collections.Generic.List<UnityEngine.Vector3>()
            {
                UnityEngine.Vector3.up * dy
            }
        });
    }
}
