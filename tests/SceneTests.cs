using System;
using System.Buffers.Binary;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SceneTests : IDisposable
{
    private readonly GameScene scene;
    private readonly GameManager manager;

    public SceneTests()
    {
        PlayerPrefs.SetInt(SHConstant.kBestScore, 3);
        this.scene = new GameScene();
        this.manager = this.scene.manager;
    }

    public void Dispose()
    {
        this.scene.Unload();
    }

    // Taps Start and waits for play; the AI car then changes lanes only as planned here.
    private void Play(bool changeAtRightRound = false, int rightIndex = 0)
    {
        this.scene.Execute("start");
        Setup.RunUntil(() => this.manager.gameState == GameState.Playing);
        foreach ((string field, object value) in new (string, object)[] { ("isChangeTrackAtRightRound", changeAtRightRound), ("rightChangeTrackPointIndex", rightIndex), ("isChangeTrackAtLeftRound", false) })
        {
            typeof(GameManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.manager, value);
        }
    }

    // Scores a lap, then swaps into the AI car's lane.
    private void CrashAfterALap()
    {
        this.Play();
        Setup.RunUntil(() => this.manager.currentScore > 0);
        this.scene.Execute("tap");
        Setup.RunUntil(() => this.manager.gameState == GameState.Crash);
    }

    [Fact]
    public void OpeningShowsTheStartPanelWithTheSavedBestOnAClosedTrack()
    {
        Assert.Contains("Prepare | PanelStart: best score 3", this.scene.Describe());
        Assert.Equal(this.manager.track[0], this.manager.track[this.manager.track.Count - 1]);
        Assert.Equal(GameScene.Help + Environment.NewLine, Setup.Printed(() => this.scene.Execute("wait x")));
    }

    [Fact]
    public void StartCountsThreeTwoOneThenPlays()
    {
        this.scene.Execute("start");
        string shown = "";
        Setup.RunUntil(() =>
        {
            UILabel countDown = this.scene.panelGame.countDown;
            shown += (countDown.gameObject.activeSelf && !shown.EndsWith(countDown.text ?? "")) ? countDown.text : "";
            return this.manager.gameState != GameState.CountDown;
        });
        Assert.Equal("321", shown);
        Assert.Equal(GameState.Playing, this.manager.gameState);
    }

    [Fact]
    public void ATapSwapsThePlayersLaneOnlyWhilePlaying()
    {
        this.scene.Execute("start");
        this.scene.Execute("tap");
        Assert.Equal(TrackType.INSIDE, this.manager.carOperate.trackType);

        Setup.RunUntil(() => this.manager.gameState == GameState.Playing);
        this.scene.Execute("tap");
        Assert.Equal(TrackType.OUTSIDE, this.manager.carOperate.trackType);
    }

    [Fact]
    public void TheAICarStartingOutsideKeepsItsLaneInTheFirstRound()
    {
        this.Play();
        Time.Advance(0.3f);
        Assert.Equal(TrackType.OUTSIDE, this.manager.carAI.trackType);
        Assert.Equal(32, Vector3.Distance(this.manager.carAI.transform.position, this.manager.trackUp.transform.position), 0);
    }

    [Fact]
    public void TheAICarSlidesToTheOtherLaneWhenItPassesItsChosenPoint()
    {
        this.Play(true, 2);
        this.scene.Execute("tap");
        Setup.RunUntil(() => this.manager.carAI.pointIndex >= 2);
        Assert.Equal(TrackType.OUTSIDE, this.manager.carAI.trackType);

        Time.Advance(0.45f);
        Assert.Equal(TrackType.INSIDE, this.manager.carAI.trackType);
        Assert.False(this.manager.carOperate.isCrash);
    }

    [Fact]
    public void AClockwiseAICarSlidesTowardsItsNewLane()
    {
        this.Play();
        this.manager.carAI.carDirection = ClockWise.CW;
        this.manager.CarAIChangeTrack();
        float widest = 0;
        Setup.RunUntil(() =>
        {
            widest = Math.Max(widest, this.manager.carAI.transform.position.x);
            return this.manager.carAI.trackType == TrackType.INSIDE;
        });

        // On the right-hand straight the outside lane is x = 32 and the inside lane x = 28; the car
        // never goes wider than its old lane.
        Assert.InRange(widest, 28f, 32.1f);
        Assert.Equal(28, this.manager.carAI.transform.position.x, 1);
    }

    [Fact]
    public async Task ATrackGizmoWithNoStepEnds()
    {
        this.manager.trackUp.delta = 0;
        Task draw = Task.Run(() => this.manager.trackUp.gameObject.SendMessage("OnDrawGizmos"));
        Assert.Same(draw, await Task.WhenAny(draw, Task.Delay(5000)));
    }

    [Fact]
    public void ALapScoresSavesANewBestAndSpeedsTheCarsUp()
    {
        PlayerPrefs.SetInt(SHConstant.kBestScore, 0);
        this.Play();
        Setup.RunUntil(() => this.manager.currentScore > 0);
        Time.Advance(0.5f);

        Assert.Contains("Playing | PanelGame: score 1", this.scene.Describe());
        Assert.Equal(1, PlayerPrefs.GetInt(SHConstant.kBestScore));
        Assert.Equal(101f, this.manager.currentCarSpeed);
    }

    [Fact]
    public void ACrashOpensTheEndPanelASecondLaterAndReportsTheBest()
    {
        PlayerPrefs.SetInt(SHConstant.kReportedScore, 0);
        this.CrashAfterALap();
        Time.Advance(0.9f);
        Assert.Contains("Crash | PanelGame", this.scene.Describe());

        Time.Advance(0.2f);
        Assert.Contains("GameOver | PanelEnd: score 1, best score 3", this.scene.Describe());
        Assert.Equal(3, PlayerPrefs.GetInt(SHConstant.kReportedScore));
    }

    [Fact]
    public void OkBringsBackTheStartPanelWithTheCarsAtTheirStart()
    {
        Vector3 ai = this.manager.carAI.transform.position;
        Vector3 player = this.manager.carOperate.transform.position;
        this.CrashAfterALap();
        Time.Advance(1.1f);

        this.scene.Execute("ok");
        Assert.Contains("Prepare | PanelStart: best score 3", this.scene.Describe());
        Assert.Equal(ai, this.manager.carAI.transform.position);
        Assert.Equal(player, this.manager.carOperate.transform.position);
        Assert.Equal(TrackType.INSIDE, this.manager.carOperate.trackType);
        Assert.Equal(0, this.manager.currentScore);
        Assert.Equal(100f, this.manager.currentCarSpeed);
    }

    [Fact]
    public void SharingWritesA640HighPngAndHandsTheShareSheetTheBest()
    {
        string path = Application.temporaryCachePath + "/screenshot.png";
        File.Delete(path);
        this.CrashAfterALap();
        Time.Advance(1.1f);

        string printed = Setup.Printed(() => this.scene.Execute("share"));
        Assert.Equal(640, BinaryPrimitives.ReadInt32BigEndian(File.ReadAllBytes(path).AsSpan(20)));
        Assert.Contains(string.Format(SHConstant.shareDescription, 3) + "\nShare image: " + path, printed);
    }

    [Fact]
    public void TheLeaderboardButtonShowsTheBoard()
    {
        Assert.Contains("Leaderboards:", Setup.Printed(() => this.scene.Execute("leaderboard")));
    }
}
