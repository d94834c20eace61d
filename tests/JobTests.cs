/*
 * Runs each job end to end on a scene that is built fresh for every test. Most steps send a text
 * command through s.Run and check the status line it returns, while Field reads private state such
 * as audio sources and the tips array. The SceneTest helpers find and tap cells, and Level picks a
 * button from the level list.
 */
using System;
using System.Linq;
using System.Reflection;
using ByteDance.Union;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of JOBS.md, through the scene as the example joins it.</summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// Levels count from 1 but children from 0, so Level(30) is child 29 of levelContent.
    /// </summary>
    Button Level(int n) => s.levelContent.GetChild(n - 1).GetComponent<Button>();
    static string Mark(MapCell cell) => cell.GetComponent<Renderer>().material.mainTexture.name;

    [Fact]
    public void Job01_StartShowsMenuBuildsCubeAndLevelsAndPlaysMusic()
    {
        Assert.StartsWith("screen=main", s.Status());
        // Six faces of 64 cells each give 384 distinct cells.
        Assert.Equal(6 * 64, Cells.Distinct().Count());
        Assert.Equal(333, s.levelContent.childCount);
        // Each of the 333 buttons is a separate object, and the last child, index 332, is labelled
        // 333.
        Assert.Equal(333, Enumerable.Range(1, 333).Select(Level).Distinct().Count());
        Assert.Equal("333", Field<Text>(s.levelContent.GetChild(332).GetComponent<ScroViewCell>(), "text").text);
        Assert.True(Field<AudioSource>(MusicManager.Instance, "bgmSource").isPlaying);
    }

    [Fact]
    public void Job02_ModeOpensLevelListUpToSavedLevelScrolledToIt()
    {
        // Mode 1 opens GameMode_002 and mode 0 opens GameMode_001, so the two lists unlock up to
        // 30 and 28 respectively.
        Game.Gamedata.CompletePoints(GameMode.GameMode_002, 30);
        Game.Gamedata.CompletePoints(GameMode.GameMode_001, 28);
        Assert.StartsWith("screen=levels", s.Run("mode 1"));
        Assert.True(Level(30).interactable);
        Assert.False(Level(31).interactable);
        var scroll = ((RectTransform)s.levelContent).anchoredPosition.y;
        // A positive offset means the list is no longer at its top; it has moved toward the saved
        // level.
        Assert.True(scroll > 0);
        s.Run("back");
        s.Run("mode 0");
        Assert.True(Level(28).interactable);
        Assert.Contains("level 29: not clickable", s.Run("level 29"));
        Assert.Equal(scroll, ((RectTransform)s.levelContent).anchoredPosition.y); // 28 sits in 30's row
    }

    [Fact]
    public void Job03_OpenLevelLaysOutTheCubeTheSameEachTime()
    {
        s.Run("mode 0");
        // Level 1 opens with help shown, the pass counter at 1 of 333, and the ad text from the
        // full-screen video that is already cached.
        Assert.Contains("screen=play help=on pass=1/333 next=on sound=on ad=OnFullScreenVideoCached", s.Run("level 1"));
        Assert.Equal(CellType.Type_start, Cell(1, 12).Type);
        var layout = Cells.Select(c => c.Type).ToList();
        Assert.Contains(CellType.Type_canUse, layout);
        s.Run("reset");
        Assert.Equal(layout, Cells.Select(c => c.Type));
    }

    [Fact]
    public void Job04_TapSelectsAKnightMoveWithTwinsAndTakesItBack()
    {
        Play(1);
        var path = Path();
        Tap(path[1]);
        Tap(path[2]);
        // Twins are the cells on other faces that share path[2]'s place on an edge; selecting
        // path[2] selects and marks each of them.
        s.cubeMap.GetSameMapCellList(path[2], out var twins);
        Assert.NotEmpty(twins);
        Assert.All(twins.Append(path[2]), c => Assert.True(c.IsSelected && Mark(c) == "null 1_selpng"));
        // Tapping the latest move again takes it back along with its twins, while the earlier move
        // stays selected and marked.
        Tap(path[2]);
        Assert.All(twins.Append(path[2]), c => Assert.False(c.IsSelected));
        Assert.True(path[1].IsSelected);
        Assert.Equal("null 1_selpng", Mark(path[1]));
    }

    [Fact]
    public void Job05_FinishSavesProgressAndShowsResultAlsoInANewRun()
    {
        Play(1);
        Assert.Contains("screen=result", Finish());
        Assert.Contains("next=on", s.Status());
        Assert.False(string.IsNullOrEmpty(Game.tips.text));
        // Saved progress points at the next level to play, here 2.
        Assert.Equal(2, Game.Gamedata.GetSavePassId(GameMode.GameMode_001));
        // A new scene in the same working folder reads the saved progress back, so level 2 must
        // open without replaying level 1.
        s = GameScene.Build();
        Play(2);
    }

    [Fact]
    public void Job06_ButtonsMoveBetweenScreens()
    {
        Play(1);
        Finish();
        // Next opens level 2 with the help panel closed.
        Assert.Contains("screen=play help=off pass=2/333", s.Run("next"));
        Tap(Path()[1]);
        Assert.Contains("pass=2/333", s.Run("reset"));
        Assert.DoesNotContain(Cells, c => c.IsSelected);
        Assert.StartsWith("screen=levels", s.Run("levels"));
        Assert.StartsWith("screen=main", s.Run("back"));
        Play(2);
        Assert.StartsWith("screen=main", s.Run("menu"));
    }

    [Fact]
    public void Job07_SoundButtonFlipsSavesAndStopsOrStartsSounds()
    {
        var bgm = Field<AudioSource>(MusicManager.Instance, "bgmSource");
        var button = Field<AudioSource>(MusicManager.Instance, "btnSource");
        // Turning sound off saves 0 and stops the music, and a button press afterwards plays no
        // click.
        Assert.Contains("sound=off", s.Run("sound"));
        Assert.Equal(0, Game.Gamedata.GetSoundState());
        Assert.False(bgm.isPlaying);
        s.Run("mode 0");
        Assert.False(button.isPlaying);
        s.Run("back");
        Assert.Contains("sound=on", s.Run("sound"));
        Assert.True(bgm.isPlaying);
        s.Run("mode 0");
        Assert.True(button.isPlaying);
    }

    [Fact]
    public void Job08_HelpPanelOpensAndCloses()
    {
        Play(1);
        Assert.Contains("help=off", s.Run("closehelp"));
        Assert.Contains("help=on", s.Run("help"));
    }

    [Fact]
    public void Job09_DragTurnsAndPinchScalesTheCube()
    {
        Play(1);
        s.cubeMap.transform.localRotation = Quaternion.identity;
        s.Run("drag 150 0");
        // After a 150-unit horizontal drag, face 1's -z direction points along -x, to three
        // decimal places.
        Assert.Equal(-1, (Face(1).transform.rotation * new Vector3(0, 0, -1)).x, 3);
        s.Run("pinch 100");
        // A pinch of 100 gives a scale of 1.3, and a far larger pinch is held at the cap of 3.
        Assert.Equal(1.3f, s.cubeMapRoot.transform.localScale.x, 3);
        s.Run("pinch 10000");
        Assert.Equal(3f, s.cubeMapRoot.transform.localScale.x, 3);
    }

    [Fact]
    public void Job10_CellTouchHandlerFlipsOpenCellsAndChecksFinish()
    {
        Play(1);
        var path = Path();
        Cell(1, 12).TouchCellEvent();
        Assert.False(Cell(1, 12).IsSelected);
        s.cubeMap.GetSameMapCellList(path[2], out var twins);
        // path[2] is touched before path[1] and is still selected together with its twins.
        path[2].TouchCellEvent();
        Assert.All(twins, c => Assert.True(c.IsSelected));
        // Once path[1] is also selected, the finish check moves the game to the result state.
        path[1].TouchCellEvent();
        Assert.True(Game.GetGameState() == GameState.GameState_resultUI);
    }

    [Fact]
    public void Job11_AdsLoadShowAndDrop()
    {
        var ads = AdsManager.Instance;
        ads.Ready();
        Assert.Equal("OnFullScreenVideoCached", Info);
        // Playing the video runs it to its close; a second play finds nothing loaded and shows the
        // error text that AdShownBeforeItIsLoadedTakesTheErrorBranch also expects.
        ads.PlayAds(AdsType.AdsType_fullScreenVideoAd);
        Assert.Equal("fullScreenVideoAd close", Info);
        ads.PlayAds(AdsType.AdsType_fullScreenVideoAd);
        Assert.Equal("请先加载广告", Info);
        // An interstitial is shown as an express ad and logged with type 2.
        ads.PlayAds(AdsType.AdsType_Intersititial);
        Assert.Contains("express OnAdShow,type:2", log.ToString());
        ads.CloseAds();
        Game.mustSeeAds.Open(AdsType.AdsType_Intersititial);
        Assert.Equal("请先加载广告", Info);
    }

    [Fact]
    public void Job12_TipsAreDrawnAtRandomFromTheList()
    {
        // tipsArr is a private static field, so the type is passed explicitly and the target is
        // null.
        var tips = Field<string[]>(null, "tipsArr", typeof(Tips));
        var drawn = Enumerable.Range(0, 200).Select(_ => Tips.GetTips()).ToList();
        Assert.Equal(75, tips.Length);
        Assert.All(drawn, t => Assert.Contains(t, tips));
        // All 200 draws come from the list and cover more than 10 tips, a loose check that the
        // draws vary.
        Assert.True(drawn.Distinct().Count() > 10);
    }

    [Fact]
    public void Job13_TweenWaitsEndAtTheirPoint()
    {
        // Going by the asserts, this tween ends at position 2, and position 1.8 lies both past one
        // loop and past 1.5.
        var t = new Tween(1, 2);
        var started = new DOTweenCYInstruction.WaitForStart(t);
        var loop = new DOTweenCYInstruction.WaitForElapsedLoops(t, 1);
        var position = new DOTweenCYInstruction.WaitForPosition(t, 1.5f);
        var completion = new DOTweenCYInstruction.WaitForCompletion(t);
        var rewind = new DOTweenCYInstruction.WaitForRewind(t);
        var kill = new DOTweenCYInstruction.WaitForKill(t);
        // MoveNext returns true while the wait still holds, as a coroutine would see it; the tween
        // has not moved yet.
        Assert.True(started.MoveNext());
        t.Goto(0.5f);
        Assert.False(started.keepWaiting);
        Assert.True(loop.keepWaiting && position.keepWaiting && rewind.keepWaiting);
        t.Goto(1.8f);
        Assert.False(loop.keepWaiting || position.keepWaiting);
        Assert.True(completion.keepWaiting);
        t.Goto(2);
        Assert.False(completion.keepWaiting);
        t.Goto(0);
        Assert.False(rewind.keepWaiting);
        Assert.True(kill.keepWaiting);
        t.Kill();
        Assert.False(kill.keepWaiting);
        // With -1 as the second argument, the tween never completes, even at position 100.
        var endless = new Tween(1, -1);
        endless.Goto(100);
        Assert.True(new DOTweenCYInstruction.WaitForCompletion(endless).keepWaiting);
    }

    class Listener : IDislikeInteractionListener { }

    [Fact]
    public void Job14_DislikeCallsReachTheAdsJavaObject()
    {
        // AdDislike's constructor is not public, so the instance is built by reflection around a
        // Java object named ad.
        var dislike = (AdDislike)Activator.CreateInstance(typeof(AdDislike), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new AndroidJavaObject("ad") }, null);
        dislike.ShowDislikeDialog();
        dislike.SetDislikeInteractionCallback(new Listener());
        // Each call on the Java object is logged to the captured error stream as java:
        // ad.method(args); the listener arrives wrapped in DislikeInteractionCallback.
        Assert.Contains("java: ad.showDislikeDialog()", log.ToString());
        Assert.Contains("java: ad.setDislikeInteractionCallback(ByteDance.Union.DislikeInteractionCallback)", log.ToString());
    }

    [Fact]
    public void Job15_PlaneCopiesLayoutAndCellIsFinishedAndResets()
    {
        Play(1);
        Face(2).CopyCellMapCellTypeInfo(Face(1));
        Assert.Equal(Enumerable.Range(0, 64).Select(i => Cell(1, i).Type), Enumerable.Range(0, 64).Select(i => Cell(2, i).Type));
        // Right after the copy, every cell on face 2 counts as finished, but making cell 12 an
        // unselected open cell makes it unfinished.
        Assert.All(Enumerable.Range(0, 64), i => Assert.True(Cell(2, i).IsFinish()));
        var cell = Cell(2, 12);
        cell.Type = CellType.Type_canUse;
        Assert.False(cell.IsFinish());
        cell.IsSelected = true;
        cell.Reset();
        Assert.False(cell.IsSelected);
    }
}
