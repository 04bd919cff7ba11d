/*
 * Runs every name in Scene.LayoutNames through one check: after Setup every piece stands on a spot
 * of its own group, and each guide circle's click turns some pieces one symmetry step about that
 * circle's centre. The reverse click must restore every place, and pieces stood by
 * Scene.StandCleared must make IsCleared true.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LayoutTests
{
    [Theory]
    [MemberData(nameof(Scene.Layouts), MemberType = typeof(Scene))]
    public void EachLayoutScramblesClearsAndTurns(string name)
    {
        IBoardLayout layout = Scene.Layout(name);
        layout.Setup();
        Scene.AssertOnSpots(layout);

        foreach (BoardRegion circle in layout.guideCircles)
        {
            Vector2 point = Scene.ClickPoint(circle);
            List<Vector3> before = Scene.Places(layout);
            layout.Rotate(point, 1);
            List<Vector3> after = Scene.Places(layout);
            int moved = 0;
            for (int i = 0; i < before.Count; i++)
            {
                // A piece counts as moved if its position or its angle changed, since the z of
                // each place holds the angle.
                if (Vector2.Distance(before[i], after[i]) < 0.01f && Mathf.Abs(Mathf.DeltaAngle(before[i].z, after[i].z)) < 0.01f)
                    continue;
                moved++;
                Assert.Equal(Vector2.Distance(before[i], circle.center), Vector2.Distance(after[i], circle.center), 0.5);
                // Mathf.Repeat folds the turn into 0 to 360, so a forward click must add exactly
                // 360 / symmetry, for instance 60 when symmetry is 6.
                Assert.Equal(360f / circle.symmetry, Mathf.Repeat(after[i].z - before[i].z, 360f), 0.5);
            }
            Assert.True(moved > 0, name + ": a click moved nothing");
            layout.Rotate(point, -1);
            Scene.AssertPlaces(before, layout);
        }

        Scene.StandCleared(layout);
        Assert.True(layout.IsCleared());
    }
}
