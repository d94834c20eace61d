/*
 * Checks the rules the jobs depend on: how edge cells twin across faces, which knight moves are
 * legal, that each level is one fixed knight's path, how progress is saved, how clicks select and
 * take back moves, and when finishing shows ads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void SharedEdgeCellsMapBackAndMeetOnTheCube()
    {
        foreach (var cell in Cells)
        {
            s.cubeMap.GetCellSameCellList(new CubeMaps.ConfigInfo(cell.PlaneIndex, cell.Index, CellType.Type_null), out var twins);
            // A cell on row or column 0 or 7 has a twin on that edge. Corner index 0 (row 0,
            // column 0) has two twins; index 12 (row 1, column 4) has none.
            int row = cell.Index / 8, column = cell.Index % 8;
            Assert.Equal((row % 7 == 0 ? 1 : 0) + (column % 7 == 0 ? 1 : 0), twins.Count);
            foreach (var twin in twins)
            {
                s.cubeMap.GetCellSameCellList(twin, out var back);
                // Twinning works both ways, and twins lie within 0.2 of each other in world space.
                Assert.Contains(back, b => b.planeIndex == cell.PlaneIndex && b.cellIndex == cell.Index);
                var gap = cell.transform.position - Cell(twin.planeIndex, twin.cellIndex).transform.position;
                Assert.True(Mathf.Abs(gap.x) + Mathf.Abs(gap.y) + Mathf.Abs(gap.z) < 0.2f, $"{cell.PlaneIndex}/{cell.Index} and {twin.planeIndex}/{twin.cellIndex} are apart");
            }
        }
    }

    [Fact]
    public void KnightMovesStayOnTheBoardAndCrossEdgesThroughTwins()
    {
        // Cell 12 is at row 1, column 4 and cell 18 is at row 2, column 2, a knight's step away;
        // cell 13 is only next to 12.
        Assert.True(s.cubeMap.GetIsCanMoveToCell(Cell(1, 12), Cell(1, 18)));
        Assert.False(s.cubeMap.GetIsCanMoveToCell(Cell(1, 12), Cell(1, 13)));
        Assert.True(s.cubeMap.GetIsCanMoveToCell(Cell(1, 1), Cell(5, 42)));
        // Going from index 7 to 17 adds 10, like a one-row, two-column step, yet it lands in
        // column 1, two rows down; moves are therefore judged by row and column, not by raw index.
        Assert.False(s.cubeMap.GetIsCanMoveToCell(Cell(1, 7), Cell(1, 17)));
        Assert.False(s.cubeMap.GetIsCanMoveToCell(Cell(1, 6), Cell(1, 8)));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(0, 20)]
    [InlineData(0, 200)]
    [InlineData(1, 2)]
    [InlineData(1, 50)]
    public void LevelIsOneKnightsPathFromFace1Cell12ToOneEndAndAlwaysTheSame(int mode, int level)
    {
        Game.BeginGame(mode);
        Game.PlayPass(level);
        // In these levels the start is always face 1, cell 12, and every end cell is a twin of one
        // place.
        Assert.Same(Cell(1, 12), OfType(CellType.Type_start).Single());
        var ends = OfType(CellType.Type_end).ToList();
        Assert.All(ends, e => Assert.True(s.cubeMap.IsSameCell(ends[0], e)));
        Assert.Equal(CellType.Type_end, Path().Last().Type);
        var layout = Cells.Select(c => c.Type).ToList();
        Game.PlayPass(level);
        Assert.Equal(layout, Cells.Select(c => c.Type));
    }

    [Fact]
    public void ProgressOnlyMovesForwardNeverPastTheLastLevelPerMode()
    {
        var data = Game.Gamedata;
        // Only a higher level is saved. Level 3 after 5 is refused, as is 334, which is past the
        // 333 levels. The untouched mode stays at 1.
        Assert.True(data.CompletePoints(GameMode.GameMode_001, 5));
        Assert.False(data.CompletePoints(GameMode.GameMode_001, 3));
        Assert.False(data.CompletePoints(GameMode.GameMode_001, 334));
        Assert.Equal(5, data.GetSavePassId(GameMode.GameMode_001));
        Assert.Equal(1, data.GetSavePassId(GameMode.GameMode_002));
    }

    [Fact]
    public void CellClickIgnoresStartEmptyAndNonKnightCellsAndTakesBackTheLastMove()
    {
        Play(1);
        var path = Path();
        // The start, an empty cell, and path[2] before path[1] are all ignored, since path[2]
        // cannot be reached from the start.
        Game.CellClickEvent(Cell(1, 12));
        Game.CellClickEvent(Cell(3, 27));
        Game.CellClickEvent(path[2]);
        Assert.DoesNotContain(Cells, c => c.IsSelected);
        Game.CellClickEvent(path[1]);
        Game.CellClickEvent(path[2]);
        s.cubeMap.GetSameMapCellList(path[2], out var twins);
        // Clicking a twin of the latest move takes that move back, and clicking path[2] afterwards
        // selects it again.
        Game.CellClickEvent(twins[0]);
        Assert.False(path[2].IsSelected || twins[0].IsSelected);
        Game.CellClickEvent(path[2]);
        Assert.True(path[2].IsSelected);
    }

    /// <summary>
    /// Marks every open cell selected directly, without clicks, then checks that the level counts
    /// as finished.
    /// </summary>
    void SelectAllAndFinish(int level)
    {
        Game.PlayPass(level);
        foreach (var cell in OfType(CellType.Type_canUse))
            cell.IsSelected = true;
        Assert.True(Game.CheckIsFinish());
    }

    [Fact]
    public void FinishShowsAnAdFromLevel2AVideoEveryThirdAndNoNextAfterTheLast()
    {
        // Level 1 shows no ad, level 2 an express interstitial, and level 3 the full-screen video.
        // Level 333 still shows a result, but with next off.
        SelectAllAndFinish(1);
        Assert.Equal("OnFullScreenVideoCached", Info);
        Assert.DoesNotContain("express OnAdShow", log.ToString());
        SelectAllAndFinish(2);
        Assert.Contains("express OnAdShow", log.ToString());
        Assert.Equal("OnFullScreenVideoCached", Info);
        SelectAllAndFinish(3);
        Assert.Equal("fullScreenVideoAd close", Info);
        Assert.Contains("next=on", s.Status());
        SelectAllAndFinish(333);
        Assert.Contains("screen=result", s.Status());
        Assert.Contains("next=off", s.Status());
    }

    [Fact]
    public void AdShownBeforeItIsLoadedTakesTheErrorBranch()
    {
        var slot = new AdsCellInfo(AdsType.AdsType_Intersititial);
        slot.ShowExpressInterstitialAd();
        Assert.Equal("请先加载广告", Info);
        // Clearing the text makes the second check see a freshly written message.
        s.information.text = "";
        slot.ShowExpressFullScreenVideoAd();
        Assert.Equal("请先加载广告", Info);
        slot.LoadExpressFullScreenVideoAd();
        slot.ShowExpressFullScreenVideoAd();
        Assert.Equal("fullScreenVideoAd close", Info);
    }
}
