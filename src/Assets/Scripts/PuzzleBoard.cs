/// <summary>
/// Builds a two-colour puzzle board with four piece shapes under the main camera's piece parent,
/// creating each piece as a UI image with a shader material and a three- or four-point outline
/// scaled to one cell. The constructor first sets up four boundary regions and a filter that passes
/// a piece when its colour matches whether it sits in one of the first two regions. Each of the
/// four shape blocks then builds fresh materials, an outline, its pieces and a point set in
/// edgeGroups, whose index equals the pieces' shapeIndex and layoutIndex. The third point set is
/// derived from the second, so the blocks must run in this order.
/// </summary>
internal class PuzzleBoard : IBoardLayout
{
	/// <summary>
	/// Index 0 is the colour whose pieces belong inside the first two boundary zones (see
	/// pieceFilter); every block gives its first n pieces index 0 and the rest index 1.
	/// </summary>
	UnityEngine.Color[] pieceColors = new UnityEngine.Color[] { new UnityEngine.Color( 0f, 1f, 0.5f ), UnityEngine.Color.white };
	/// <summary>
	/// Pieces created per shape, in block order; 30 + 19 + 38 + 30 gives 117 pieces named piece0 to
	/// piece116. For shapes 0 and 3 the count equals the 30 layout points their loops produce.
	/// </summary>
	int[] pieceCounts = new[] { 30, 19, 38, 30 };
	/// <summary>
	/// One outline per shape, indexed like pieceCounts; every piece of a shape is assigned the same
	/// array reference.
	/// </summary>
	UnityEngine.Vector2[][] outlines = new UnityEngine.Vector2[4][];
	private static readonly float Sqrt3 = UnityEngine.Mathf.Sqrt( 3f );
	/// <summary>
	/// 16 * 30 = 480 units; zones and layout centres sit half of this, 240, either side of the
	/// origin.
	/// </summary>
	private static readonly float BoardSpan = 16f * 30f;
	/// <summary>
	/// 480 / √3 ≈ 277.1; each piece rect is this size square, outlines are scaled by it and the
	/// shader _Line value is its reciprocal.
	/// </summary>
	private static readonly float CellSize = BoardSpan / Sqrt3;

	public PuzzleBoard()
	{
		// The main camera must exist and carry a BoardCamera, otherwise this line throws a
		// NullReferenceException.
		UnityEngine.RectTransform boardRoot = UnityEngine.Camera.main.GetComponent<BoardCamera>().pieceParent; //hardcoded

		//piece materials
		UnityEngine.Shader pieceShader = UnityEngine.Shader.Find( "Unlit/piece" );

		//pieces
		pieces = new System.Collections.Generic.List<Piece>();
		boundaryZones = new BoardRegion[4]
		{
			new BoardRegion( -BoardSpan / 2f , 0f                   , CellSize , 6 , 0f                   ),
			new BoardRegion(  BoardSpan / 2f , 0f                   , CellSize , 6 , 0f                   ),
			new BoardRegion( -BoardSpan / 2f , 0f                   , BoardSpan , 6 , CellSize     ),
			new BoardRegion(  BoardSpan / 2f , 0f                   , BoardSpan , 6 , CellSize     )
		}; //hardcoded	
		InitializeRegions();

		pieceFilter = delegate ( Piece p )
		{
			// Example: a colour 0 piece inside zone 1 gives true == true and passes; a colour 1
			// piece there gives false == true and fails; outside both zones the reverse holds.
			return ( p.colorIndex == 0) == ( boundaryZones[0].Contains( p.transform.localPosition ) || boundaryZones[1].Contains( p.transform.localPosition ) );
		};

		{
			// Reused by all four blocks; each block stores new Material objects in it, so images
			// from earlier blocks keep their own materials instead of being recoloured.
			UnityEngine.Material[] materials = new UnityEngine.Material[pieceColors.Length];

			edgeGroups = new System.Collections.Generic.List<PointSet>();


			{
				float size = CellSize;
				// The offset is subtracted from the y of all three circles and of the outline
				// points, so shader shapes and outline stay aligned when it changes.
				float offset = 0.1f;
				for ( int m = 0; m < pieceColors.Length; m++ )
				{
					materials[m] = new UnityEngine.Material( pieceShader );
					materials[m].SetColor( "_Color", pieceColors[m] );
					materials[m].SetFloat( "_Line", 1 / size );
					materials[m].SetVector( "_Circle1", new UnityEngine.Vector4( -Sqrt3 / 2f, 0.5f - offset, 1f, 1f ) );
					materials[m].SetVector( "_Circle2", new UnityEngine.Vector4( Sqrt3 / 2f, 0.5f - offset, 1f, 1f ) );
					materials[m].SetVector( "_Circle3", new UnityEngine.Vector4( 0f, 2f - offset, Sqrt3, -1f ) );
				}

				// Triangle with apex at (0, -offset) and a base 0.271286 - offset up, in cell
				// units before scaling by size.
				outlines[ 0 ] = new UnityEngine.Vector2[] { offset * new UnityEngine.Vector2( 0f, -1f ) * size, new UnityEngine.Vector2( 0.107468f, 0.271286f - offset ) * size,
	new UnityEngine.Vector2( -0.107468f, 0.271286f - offset ) * size };

				for ( int n = 0; n < pieceCounts[ 0 ]; n++ )
				{
					// Naming by pieces.Count keeps names unique and sequential across all four
					// blocks.
					UnityEngine.GameObject piece = new UnityEngine.GameObject( string.Format( "piece{0}", pieces.Count ), new System.Type[] { typeof( UnityEngine.RectTransform ), typeof( Piece ), typeof( UnityEngine.UI.Image ) } );
					// Passing false keeps the new object's local values instead of adjusting them
					// to preserve world placement.
					piece.transform.SetParent( boardRoot, false );
					( (UnityEngine.RectTransform)piece.transform ).sizeDelta = size * UnityEngine.Vector2.one;

					Piece p = piece.GetComponent<Piece>();
					// The first 22 of the 30 get colour 0, the other 8 colour 1.
					p.colorIndex = n < 22 ? 0 : 1;
					p.shapeIndex = 0;
					p.layoutIndex = 0;
					p.outline = outlines[ 0 ];

					UnityEngine.UI.Image image = piece.GetComponent<UnityEngine.UI.Image>();
					image.material = materials[ p.colorIndex ];
					// Pieces do not block UI raycasts.
					image.raycastTarget = false;

					pieces.Add( p );
				}

				edgeGroups.Add( new PointSet() { Symmetry = 1, Points = new System.Collections.Generic.List<UnityEngine.Vector3>() } );
				var layout = edgeGroups[ 0 ].Points;
				// Three rows of six sides; the copy at -BoardSpan/2 is added only for sides 1 to
				// 4, so each row gives 6 + 4 = 10 points and the set holds 30, one per piece of
				// this shape.
				for ( int row = 0; row < 3; row++ )
				{
					for ( int side = 0; side < 6; side++ )
					{
						// A point CellSize from the centre at angle 60·side+30, nudged
						// offset·CellSize along angle 120·row+60·side+30, then shifted 240 right;
						// z holds an angle (the third block reads point.z as one), e.g. row 0,
						// side 0 gives z = -60.
						layout.Add( CellSize * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 30 ) + offset * CellSize * (UnityEngine.Vector3)UnitCircle.At( 120 * row + ( 60 * side ) + 30 ) + new UnityEngine.Vector3( BoardSpan / 2f, 0f, 120 * row + 60 * side - 60 ) );
						if ( side > 0 && side < 6 - 1 )
						{
							layout.Add( CellSize * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 30 ) + offset * CellSize * (UnityEngine.Vector3)UnitCircle.At( 120 * row + ( 60 * side ) + 30 ) + new UnityEngine.Vector3( -BoardSpan / 2f, 0f, 120 * row + 60 * side - 60 ) );
						}
					}
				}
			}

			{
				float size = CellSize;
				// With offset 0 every offset term in this block adds nothing.
				float offset = 0f;
				for ( int m = 0; m < pieceColors.Length; m++ )
				{
					materials[m] = new UnityEngine.Material( pieceShader );
					materials[m].SetColor( "_Color", pieceColors[m] );
					materials[m].SetFloat( "_Line", 1 / size );
						materials[m].SetFloat( "_Line", 1 / size );
						materials[m].SetVector( "_Circle1", new UnityEngine.Vector4( -Sqrt3 / 2f, 0f + offset, 1f, 1f ) );
						materials[m].SetVector( "_Circle2", new UnityEngine.Vector4( Sqrt3 / 2f, 0f + offset, 1f, 1f ) );
					materials[m].SetVector( "_Circle3", new UnityEngine.Vector4( 0f, 0f - 1.5f + offset, Sqrt3, 1f ) );
					materials[m].SetVector( "_Circle4", new UnityEngine.Vector4( 0f, 0f + 1.5f + offset, Sqrt3, 1f ) );
				}

		// Axis-aligned rectangle of ±0.107468 by ±0.228714 cell units.
		outlines[ 1 ] = new UnityEngine.Vector2[] { new UnityEngine.Vector2( 0.107468f, 0.228714f ) * size, new UnityEngine.Vector2( 0.107468f, -0.228714f ) * size,
		new UnityEngine.Vector2( -0.107468f, 0.228714f ) * size, new UnityEngine.Vector2( -0.107468f, -0.228714f ) * size };

				for ( int n = 0; n < pieceCounts[ 1 ]; n++ )
				{
					UnityEngine.GameObject piece = new UnityEngine.GameObject( string.Format("piece{0}", pieces.Count ), new System.Type[] {typeof(UnityEngine.RectTransform),typeof(Piece),typeof(UnityEngine.UI.Image) } );
					piece.transform.SetParent( boardRoot, false );
					( (UnityEngine.RectTransform)piece.transform ).sizeDelta = size * UnityEngine.Vector2.one;

					Piece p = piece.GetComponent<Piece>();
					// 11 of the 19 get colour 0, 8 get colour 1.
					p.colorIndex = n < 11 ? 0 : 1;
					p.shapeIndex = 1;
					p.layoutIndex = 1;
					p.outline = outlines[ 1 ];

					UnityEngine.UI.Image image = piece.GetComponent<UnityEngine.UI.Image>();
					image.material = materials[ p.colorIndex ];
					image.raycastTarget = false;

					pieces.Add( p );
				}

				// Symmetry 2 here, unlike the other three sets.
				edgeGroups.Add( new PointSet() { Symmetry = 2, Points = new System.Collections.Generic.List<UnityEngine.Vector3>() } );
				var layout = edgeGroups[ 1 ].Points;
				// Four points per side around both centres x = ±240: one at radius 240 and angle
				// 60·side with z = 60·side, one at radius 240·√3 ≈ 415.7 and angle 60·side+30 with
				// z = 60·side-60, giving 24 candidates before duplicates are removed.
				for ( int side = 0; side < 6; side++ )
				{
					layout.Add( BoardSpan / 2f * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 0   ) + new UnityEngine.Vector3( -BoardSpan / 2f, 0, 60 * side ) + offset * CellSize * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 120 ) );
					layout.Add( BoardSpan / 2f * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 0   ) + new UnityEngine.Vector3(  BoardSpan / 2f, 0, 60 * side ) + offset * CellSize * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 120 ) );
					layout.Add( BoardSpan * Sqrt3 / 2f * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 30  ) + new UnityEngine.Vector3( -BoardSpan / 2f, 0, 60 * side - 60 ) );
					layout.Add( BoardSpan * Sqrt3 / 2f * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 30  ) + new UnityEngine.Vector3(  BoardSpan / 2f, 0, 60 * side - 60 ) );
				}

				// Must happen before the third block, which iterates over this cleaned list.
				edgeGroups[ 1 ].RemoveDuplicates();
			}

			{
				float size = CellSize;
				// Here the offset moves circle and outline x values instead of y.
				float offset = 0.5f;
				for ( int m = 0; m < pieceColors.Length; m++ )
				{
					materials[m] = new UnityEngine.Material( pieceShader );
					materials[m].SetColor( "_Color", pieceColors[m] );
					materials[m].SetFloat( "_Line", 1 / size );
					materials[m].SetVector( "_Circle1", new UnityEngine.Vector4( Sqrt3 - offset, 0f, 1f, -1f ) );
					materials[m].SetVector( "_Circle2", new UnityEngine.Vector4( Sqrt3 / 2f - offset, 0f - 1.5f, Sqrt3, 1f ) );
					materials[m].SetVector( "_Circle3", new UnityEngine.Vector4( Sqrt3 / 2f - offset, 0f + 1.5f, Sqrt3, 1f ) );
				}

		// Triangle along x: apex at (-offset, 0) and base at x = 0.758557 - offset.
		outlines[ 2 ] = new UnityEngine.Vector2[] { offset * new UnityEngine.Vector2( -1f, 0f ) * size, new UnityEngine.Vector2( 0.758557f - offset, 0.228714f ) * size,
		new UnityEngine.Vector2( 0.758557f - offset, -0.228714f ) * size };

				for ( int n = 0; n < pieceCounts[ 2 ]; n++ )
				{
					UnityEngine.GameObject piece = new UnityEngine.GameObject( string.Format( "piece{0}", pieces.Count ), new System.Type[] { typeof( UnityEngine.RectTransform ), typeof( Piece ), typeof( UnityEngine.UI.Image ) } );
					piece.transform.SetParent( boardRoot, false );
					( (UnityEngine.RectTransform)piece.transform ).sizeDelta = size * UnityEngine.Vector2.one;

					Piece p = piece.GetComponent<Piece>();
					// 12 of the 38 get colour 0.
					p.colorIndex = n < 12 ? 0 : 1;
					p.shapeIndex = 2;
					p.layoutIndex = 2;
					p.outline = outlines[ 2 ];

					UnityEngine.UI.Image image = piece.GetComponent<UnityEngine.UI.Image>();
					image.material = materials[ p.colorIndex ];
					image.raycastTarget = false;

					pieces.Add( p );
				}

				edgeGroups.Add( new PointSet() { Symmetry = 1, Points = new System.Collections.Generic.List<UnityEngine.Vector3>() } );
				var layout = edgeGroups[ 2 ].Points;

				// Each point of the second set yields two points pushed (√3/2 - 0.5)·CellSize ≈
				// 101.4 each way along its own z angle, the one pushed along +direction getting z
				// increased by 180; this set therefore holds twice the second's count, as
				// pieceCounts[2] = 38 is twice pieceCounts[1] = 19.
				foreach ( var point in edgeGroups[ 1 ].Points )
				{
					layout.Add( point - ( Sqrt3 / 2f - offset ) * CellSize * (UnityEngine.Vector3)UnitCircle.At( point.z ) + 0 * 180f * UnityEngine.Vector3.forward );
					layout.Add( point + ( Sqrt3 / 2f - offset ) * CellSize * (UnityEngine.Vector3)UnitCircle.At( point.z ) + 1 * 180f * UnityEngine.Vector3.forward );
				}
			}

				{
		float size = CellSize;
					// The offset is subtracted from the y of all four circles and of the outline's
					// upper points.
					float offset = 0.5f;
					for ( int m = 0; m < pieceColors.Length; m++ )
					{
						materials[m] = new UnityEngine.Material( pieceShader );
						materials[m].SetColor( "_Color", pieceColors[m] );
						materials[m].SetFloat( "_Line", 1 / size );
						materials[m].SetVector( "_Circle1", new UnityEngine.Vector4( Sqrt3, 0f - offset, Sqrt3, -1f ) );
						materials[m].SetVector( "_Circle2", new UnityEngine.Vector4( -Sqrt3, 0f - offset, Sqrt3, -1f ) );
						materials[m].SetVector( "_Circle3", new UnityEngine.Vector4( Sqrt3 / 2f, 1.5f - offset, 1f, -1f ) );
						materials[m].SetVector( "_Circle4", new UnityEngine.Vector4( -Sqrt3 / 2f, 1.5f - offset, 1f, -1f ) );
					}

		// Four points: (0, -offset) and (0, offset) on the axis, plus a pair at x = ±0.181207, y =
		// 0.771286 - offset.
		outlines[ 3 ] = new UnityEngine.Vector2[] { offset * new UnityEngine.Vector2( 0f, -1f ) * size, offset * new UnityEngine.Vector2( 0f, 1f ) * size,
		new UnityEngine.Vector2( 0.181207f, 0.771286f - offset ) * size,
		new UnityEngine.Vector2( -0.181207f, 0.771286f - offset ) * size };

					for ( int n = 0; n < pieceCounts[ 3 ]; n++ )
					{
						UnityEngine.GameObject piece = new UnityEngine.GameObject( string.Format( "piece{0}", pieces.Count ), new System.Type[] { typeof( UnityEngine.RectTransform ), typeof( Piece ), typeof( UnityEngine.UI.Image ) } );
						piece.transform.SetParent( boardRoot, false );
						( (UnityEngine.RectTransform)piece.transform ).sizeDelta = size * UnityEngine.Vector2.one;

						Piece p = piece.GetComponent<Piece>();
						// 12 of the 30 get colour 0.
						p.colorIndex = n < 12 ? 0 : 1;
						p.shapeIndex = 3;
						p.layoutIndex = 3;
						p.outline = outlines[ 3 ];

						UnityEngine.UI.Image image = piece.GetComponent<UnityEngine.UI.Image>();
						image.material = materials[ p.colorIndex ];
						image.raycastTarget = false;

						pieces.Add( p );
					}

					edgeGroups.Add( new PointSet() { Symmetry = 1, Points = new System.Collections.Generic.List<UnityEngine.Vector3>() } );
					var layout = edgeGroups[ 3 ].Points;
					// Same 3 × 6 pattern and 30 points as the first set, but nudged (1 -
					// offset)·CellSize ≈ 138.6 along angle 120·row+60·side+90 with z 120 lower:
					// row 0, side 0 gives z = -180.
					for ( int row = 0; row < 3; row++ )
					{
						for ( int side = 0; side < 6; side++ )
						{
							layout.Add( CellSize * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 30 ) + ( 1f - offset ) * CellSize * (UnityEngine.Vector3)UnitCircle.At( 120 * row + ( 60 * side ) + 90 ) + new UnityEngine.Vector3( BoardSpan / 2f, 0f, 120 * row + 60 * side - 180 ) );
							if ( side > 0 && side < 6 - 1 )
							{
								layout.Add( CellSize * (UnityEngine.Vector3)UnitCircle.At( 60 * side + 30 ) + ( 1f - offset ) * CellSize * (UnityEngine.Vector3)UnitCircle.At( 120 * row + ( 60 * side ) + 90 ) + new UnityEngine.Vector3( -BoardSpan / 2f, 0f, 120 * row + 60 * side - 180 ) );
							}
						}
					}
				}
		}
	}

}
