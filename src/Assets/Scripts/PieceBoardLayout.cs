internal partial class PieceBoardLayout : IBoardLayout
{
    private readonly UnityEngine.Color[] colors = new UnityEngine.Color[]
    {
        UnityEngine.Color.cyan,
        UnityEngine.Color.yellow,
        UnityEngine.Color.white
    };
    private readonly int[] pieceCounts = new int[]
    {
        8,
        14,
        10,
        1
    };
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

    private static readonly float sqrt2 = UnityEngine.Mathf.Sqrt(2f);
    private static readonly float sqrt3 = UnityEngine.Mathf.Sqrt(3f);
    private static readonly float sqrt6 = UnityEngine.Mathf.Sqrt(6f);
    private static readonly float radius = 480f;
    private static readonly float smallRadius = radius * (sqrt6 - sqrt2) / 2f;
    private static readonly float dy = -20f;

    public PieceBoardLayout()
    {
        UnityEngine.RectTransform t = UnityEngine.Camera.main.GetComponent<BoardCamera>().pieceParent;
        UnityEngine.Shader v = UnityEngine.Shader.Find("Unlit/piece");
        pieces = new System.Collections.Generic.List<Piece>();
        guideCircles = new BoardRegion[]
        {
            new BoardRegion(-radius * sqrt3 / 2f, radius / 2f + dy, smallRadius, 3, 0f),
            new BoardRegion(radius * sqrt3 / 2f, radius / 2f + dy, smallRadius, 3, 0f),
            new BoardRegion(0f, dy, radius, 6, 0f)
        };
        InitializeRegions();
        pieceFilter = (Piece p) => p.Region < 2 ? guideCircles[p.Region].Contains(p.transform.localPosition) : !guideCircles[0].Contains(p.transform.localPosition) && !guideCircles[1].Contains(p.transform.localPosition);

        UnityEngine.Material[] w = new UnityEngine.Material[colors.Length];
        vertexGroups = new System.Collections.Generic.List<PointSet>();
        System.Collections.Generic.List<UnityEngine.Vector3> x;
        float
            y = (2f - sqrt3) * radius;
        int z;

        for (z = 0; z < colors.Length; z++)
        {
            w[z] = new UnityEngine.Material(v);
            w[z].SetColor("_Color", colors[z]);
            w[z].SetFloat("_Line", 1f / y);
            w[z].SetVector("_Circle1", new UnityEngine.Vector4(-1f - sqrt3 / 2f, 0f, (sqrt6 + sqrt2) / 2f, 1f));
            w[z].SetVector("_Circle2", new UnityEngine.Vector4(1f + sqrt3 / 2f, 0f, (sqrt6 + sqrt2) / 2f, 1f));
        }
        int @as;
        for (@as = 0; @as < pieceCounts[0]; @as++)
        {
            UnityEngine.GameObject cj = new UnityEngine.GameObject(
                string.Format("piece{0}", pieces.Count),
                new System.Type[]
                {
                    typeof(UnityEngine.RectTransform),
                    typeof(Piece),
                    typeof(UnityEngine.UI.Image)
                });
            cj.transform.SetParent(t, false);
            ((UnityEngine.RectTransform)cj.transform).sizeDelta = y * UnityEngine.Vector2.one;
            Piece bv = cj.GetComponent<Piece>();
            bv.Region = @as < 3 ? 0 : (@as < 6 ? 1 : 2);
            bv.Shape = 0;
            bv.GroupIndex = 0;
            bv.Anchors = pieceAnchors[0];
            UnityEngine.UI.Image cl = cj.GetComponent<UnityEngine.UI.Image>();
            cl.material = w[bv.Region];
            cl.raycastTarget = false;
            pieces.Add(bv);
        }

        vertexGroups.Add(new PointSet()
        {
            Symmetry = 2,
            Points = new System.Collections.Generic.List<UnityEngine.Vector3>()
        });
        x = vertexGroups[0].Points;
        for (int bx = 0; bx < 6; bx++)
        {
            x.Add(radius * sqrt3 / 2f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * bx) + new UnityEngine.Vector3(0f, dy, 60 * bx + 90));
        }
        x.Add(radius * 1.5f * (UnityEngine.Vector3)UnitCircle.FromAngle(30f) + new UnityEngine.Vector3(0f, dy, 30f));
        x.Add(radius * 1.5f * (UnityEngine.Vector3)UnitCircle.FromAngle(150f) + new UnityEngine.Vector3(0f, dy, 150f));
        vertexGroups[0].RemoveDuplicates();

		y = radius / 2f;
        for (int by = 0; by < colors.Length; by++)
        {
            w[by] = new UnityEngine.Material(v);
            w[by].SetColor("_Color", colors[by]);
            w[by].SetFloat("_Line", 1f / y);
            w[by].SetVector("_Circle1", new UnityEngine.Vector4(1.5f, 0f, sqrt6 - sqrt2, -1f));
            w[by].SetVector("_Circle2", new UnityEngine.Vector4(.5f, -sqrt3, 2f, 1f));
            w[by].SetVector("_Circle3", new UnityEngine.Vector4(.5f, sqrt3, 2f, 1f));
        }
        for (int bz = 0; bz < pieceCounts[1]; bz++)
        {
            UnityEngine.GameObject cn = new UnityEngine.GameObject(
                string.Format("piece{0}", pieces.Count),
                new System.Type[]
                {
                    typeof(UnityEngine.RectTransform),
                    typeof(Piece),
                    typeof(UnityEngine.UI.Image)
                });
            cn.transform.SetParent(t, false);
            ((UnityEngine.RectTransform)cn.transform).sizeDelta = y * UnityEngine.Vector2.one;
            Piece ca = cn.GetComponent<Piece>();
            ca.Region = bz < 3 ? 0 : (bz < 6 ? 1 : 2);
            ca.Shape = 1;
            ca.GroupIndex = 1;
            ca.Anchors = pieceAnchors[1];
            UnityEngine.UI.Image cq = cn.GetComponent<UnityEngine.UI.Image>();
            cq.material = w[ca.Region];
            cq.raycastTarget = false;
            pieces.Add(ca);
        }

        vertexGroups.Add(new PointSet()
        {
            Symmetry = 1,
            Points = new System.Collections.Generic.List<UnityEngine.Vector3>()
        });
        x = vertexGroups[1].Points;
        for (int cb = 0; cb < 6; cb++)
        {
            x.Add(radius * sqrt3 / 2f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * cb) + radius / 4f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * cb + 90) + new UnityEngine.Vector3(0f, dy, 60 * cb - 90));
            x.Add(radius * sqrt3 / 2f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * cb) + radius / 4f * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * cb - 90) + new UnityEngine.Vector3(0f, dy, 60 * cb + 90));
        }
        x.Add(radius * 1.25f * (UnityEngine.Vector3)UnitCircle.FromAngle(30f) + new UnityEngine.Vector3(0f, dy, 30f));
        x.Add(radius * 1.25f * (UnityEngine.Vector3)UnitCircle.FromAngle(150f) + new UnityEngine.Vector3(0f, dy, 150f));

        y = sqrt2 * smallRadius;
        for (int cc = 0; cc < colors.Length; cc++)
        {
            w[cc] = new UnityEngine.Material(v);
            w[cc].SetColor("_Color", colors[cc]);
            w[cc].SetFloat("_Line", 1f / y);
            w[cc].SetVector("_Circle1", new UnityEngine.Vector4((sqrt3 + 1f + sqrt2) / 4f, (3f + sqrt3) / 4f, (sqrt3 + 1f) / 2f, -1f));
            w[cc].SetVector("_Circle2", new UnityEngine.Vector4((sqrt3 + 1f + sqrt2) / 4f, -(3f + sqrt3) / 4f, (sqrt3 + 1f) / 2f, -1f));
            w[cc].SetVector("_Circle3", new UnityEngine.Vector4(sqrt2 / 4f, 0f, sqrt2 / 2f, 1f));
        }
        for (int cd = 0; cd < pieceCounts[2]; cd++)
        {
            UnityEngine.GameObject cs = new UnityEngine.GameObject(
                string.Format("piece{0}", pieces.Count),
                new System.Type[]
                {
                    typeof(UnityEngine.RectTransform),
                    typeof(Piece),
                    typeof(UnityEngine.UI.Image)
                });
            cs.transform.SetParent(t, false);
            ((UnityEngine.RectTransform)cs.transform).sizeDelta = y * UnityEngine.Vector2.one;
            Piece ce = cs.GetComponent<Piece>();
            ce.Region = cd < 3 ? 0 : (cd < 6 ? 1 : 2);
            ce.Shape = 2;
            ce.GroupIndex = 2;
            ce.Anchors = pieceAnchors[2];
            UnityEngine.UI.Image cv = cs.GetComponent<UnityEngine.UI.Image>();
            cv.material = w[ce.Region];
            cv.raycastTarget = false;
            pieces.Add(ce);
        }

        vertexGroups.Add(new PointSet()
        {
            Symmetry = 1,
            Points = new System.Collections.Generic.List<UnityEngine.Vector3>()
        });
        x = vertexGroups[2].Points;
        for (int cf = 0; cf < 6; cf++)
        {
            x.Add((radius - smallRadius / 2f) * (UnityEngine.Vector3)UnitCircle.FromAngle(60 * cf + 30) + new UnityEngine.Vector3(0f, dy, 60 * cf + 30));
        }
        x.Add(new UnityEngine.Vector3(radius * sqrt3 / 2f + smallRadius * sqrt3 / 4f, radius / 2f - smallRadius / 4f + dy, 150f));
        x.Add(new UnityEngine.Vector3(radius * sqrt3 / 2f, radius / 2f + smallRadius / 2f + dy, 270f));
        x.Add(new UnityEngine.Vector3(-radius * sqrt3 / 2f - smallRadius * sqrt3 / 4f, radius / 2f - smallRadius / 4f + dy, 30f));
        x.Add(new UnityEngine.Vector3(-radius * sqrt3 / 2f, radius / 2f + smallRadius / 2f + dy, 270f));

        y = radius * 2 * (sqrt3 - 1f);
        for (int cg = 0; cg < colors.Length; cg++)
        {
            w[cg] = new UnityEngine.Material(v);
            w[cg].SetColor("_Color", colors[cg]);
            w[cg].SetFloat("_Line", 1f / y);
            w[cg].SetVector("_Circle1", new UnityEngine.Vector4(0f, (sqrt3 + 1f) / 4f, sqrt2 / 4f, -1f));
            w[cg].SetVector("_Circle2", new UnityEngine.Vector4((sqrt3 + 3f) / 8f, (sqrt3 + 1f) / 8f, sqrt2 / 4f, -1f));
            w[cg].SetVector("_Circle3", new UnityEngine.Vector4((sqrt3 + 3f) / 8f, -(sqrt3 + 1f) / 8f, sqrt2 / 4f, -1f));
            w[cg].SetVector("_Circle4", new UnityEngine.Vector4(0f, -(sqrt3 + 1f) / 4f, sqrt2 / 4f, -1f));
            w[cg].SetVector("_Circle5", new UnityEngine.Vector4(-(sqrt3 + 3f) / 8f, -(sqrt3 + 1f) / 8f, sqrt2 / 4f, -1f));
            w[cg].SetVector("_Circle6", new UnityEngine.Vector4(-(sqrt3 + 3f) / 8f, (sqrt3 + 1f) / 8f, sqrt2 / 4f, -1f));
        }
        for (int ch = 0; ch < pieceCounts[3]; ch++)
        {
            UnityEngine.GameObject cx = new UnityEngine.GameObject(
                string.Format("piece{0}", pieces.Count),
                new System.Type[]
                {
                    typeof(UnityEngine.RectTransform),
                    typeof(Piece),
                    typeof(UnityEngine.UI.Image)
                });
            cx.transform.SetParent(t, false);
            ((UnityEngine.RectTransform)cx.transform).sizeDelta = y * UnityEngine.Vector2.one;
            Piece ci = cx.GetComponent<Piece>();
            ci.Region = 2;
            ci.Shape = 3;
            ci.GroupIndex = 3;
            ci.Anchors = pieceAnchors[3];
            UnityEngine.UI.Image cy = cx.GetComponent<UnityEngine.UI.Image>();
            cy.material = w[ci.Region];
            cy.raycastTarget = false;
            pieces.Add(ci);
        }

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
