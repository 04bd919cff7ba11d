/*
 * Pins down single rules of the board: which points a BoardRegion holds, which circle a click
 * turns where circles overlap or where none is hit, and how two layouts treat particular groups.
 * It also checks how PointSet.SnapToPoint settles a piece and which way UnitCircle.Angle360
 * counts. Each test builds its own layout through Scene and reads the pieces back as x, y and
 * angle.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ContainsTakesTheRimButNotBeyondItNorTheHole()
    {
        // (110, 20) lies exactly 100 from (10, 20) and must count as inside, while (10, 121) lies
        // 101 away and must not.
        BoardRegion disc = new BoardRegion(10f, 20f, 100f, 6, 0f);
        Assert.True(disc.Contains(new Vector2(110f, 20f)));
        Assert.True(disc.Contains(new Vector2(10f, 20f)));
        Assert.False(disc.Contains(new Vector2(10f, 121f)));

        // With a hole of 50, (0, -50) sits on the inner edge and must count while (0, 49) falls in
        // the hole, so both edges of the band are inclusive.
        BoardRegion ring = new BoardRegion(0f, 0f, 100f, 3, 50f);
        Assert.True(ring.Contains(new Vector2(0f, -50f)));
        Assert.True(ring.Contains(new Vector2(75f, 0f)));
        Assert.False(ring.Contains(new Vector2(0f, 49f)));
    }

    // HexagonPuzzleLayout's circles, at x = -240 and 240 with radius 480, overlap in the middle.
    [Fact]
    public void AClickTurnsTheCircleWithTheNearestCentreAndOutsideEveryCircleNothing()
    {
        IBoardLayout layout = Scene.Layout("HexagonPuzzleLayout");
        layout.Setup();
        foreach (float x in new[] { -200f, 200f })
        {
            // x = -200 is 40 from the left centre and 440 from the right one, inside both radii of
            // 480, so only the nearest centre may decide which circle turns.
            BoardRegion nearest = layout.guideCircles[x < 0f ? 0 : 1];
            List<Vector3> before = Scene.Places(layout);
            layout.Rotate(new Vector2(x, 0f), 1);
            List<Vector3> after = Scene.Places(layout);
            int moved = 0;
            for (int i = 0; i < before.Count; i++)
            {
                if (Vector2.Distance(before[i], after[i]) < 0.01f)
                    continue;
                moved++;
                Assert.Equal(Vector2.Distance(before[i], nearest.center), Vector2.Distance(after[i], nearest.center), 0.5);
            }
            Assert.True(moved > 0);
        }

        List<Vector3> places = Scene.Places(layout);
        // (0, 800) is about 835 from either centre, beyond both radii, so the click must leave
        // every piece as it was.
        layout.Rotate(new Vector2(0f, 800f), 1);
        Scene.AssertPlaces(places, layout);
    }

    // Its centre lies on the left circle's rim, its corners outside it.
    [Fact]
    public void PentagonPuzzleLayoutsLargePieceStaysWhenTheLeftCircleTurns()
    {
        IBoardLayout layout = Scene.Layout("PentagonPuzzleLayout");
        layout.Setup();
        Piece large = layout.pieces.Find(p => p.groupIndex == 4);
        List<Vector3> before = Scene.Places(layout);
        // Clicking the left centre must leave the group 4 piece untouched in place and angle while
        // other pieces move.
        layout.Rotate(layout.guideCircles[0].center, 1);
        Assert.Equal(before[layout.pieces.IndexOf(large)], Scene.Places(layout)[layout.pieces.IndexOf(large)]);
        Assert.NotEqual(before, Scene.Places(layout));

        float angle = large.transform.eulerAngles.z;
        layout.Rotate(layout.guideCircles[1].center, 1);
        // A right-circle click must turn that piece by half a turn, so its angle differs by 180
        // whichever way it is measured.
        Assert.Equal(180f, Mathf.Abs(Mathf.DeltaAngle(angle, large.transform.eulerAngles.z)), 0.01);
    }

    [Fact]
    public void SolaraLayoutsScramblePairsGroupsThreeAndFour()
    {
        IBoardLayout layout = Scene.Layout("SolaraLayout");
        layout.Setup();
        List<Vector3> three = layout.vertexGroups[3].Points;
        List<Vector3> four = layout.vertexGroups[4].Points;
        // Pieces 15 to 19 are looked up among group 3's points and 20 to 24 among group 4's, and
        // the i-th of each must sit on the same spot index in both lists.
        for (int i = 0; i < 5; i++)
        {
            int spot = three.FindIndex(p => Vector2.Distance(p, layout.pieces[15 + i].transform.localPosition) < 1f);
            Assert.True(spot >= 0);
            Assert.True(Vector2.Distance(four[spot], layout.pieces[20 + i].transform.localPosition) < 1f);
        }
    }

    [Fact]
    public void SnapToPointLandsANearPieceOnItsSpotAndLeavesAFarOne()
    {
        PointSet set = new PointSet { Symmetry = 3, Points = new List<Vector3> { new Vector3(100f, 0f, 30f) } };
        Transform near = new GameObject("near", typeof(RectTransform)).transform;
        // About 0.78 from the spot and at 150.001 degrees, the piece must snap to the spot and to
        // 150, which is the spot's 30 plus one 120-degree step for symmetry 3; z comes out 0
        // because the spot's z holds its angle, not a depth.
        Scene.Stand(near, new Vector3(100.6f, -0.5f), 150.001f);
        set.SnapToPoint(near);
        Assert.Equal(new Vector3(100f, 0f, 0f), near.localPosition);
        Assert.Equal(150f, near.eulerAngles.z, 0.0001);

        Transform far = new GameObject("far", typeof(RectTransform)).transform;
        // 1.5 from the spot is too far, so the piece keeps its position.
        Scene.Stand(far, new Vector3(101.5f, 0f), 150.001f);
        set.SnapToPoint(far);
        Assert.Equal(new Vector3(101.5f, 0f, 0f), far.localPosition);
    }

    [Fact]
    public void Angle360OfAClockwiseQuarterTurnIs270()
    {
        // Up to right is a clockwise quarter turn, so a result of 270 means the angle is counted
        // counterclockwise over the full circle.
        Assert.Equal(270f, UnitCircle.Angle360(Vector2.up, Vector2.right), 0.001);
    }
}
