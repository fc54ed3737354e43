/*
 * Drives the game through xUnit; every test shares the static scene, the static game fields and
 * one captured console. The constructor runs before each test: it redirects output, builds the
 * Game scene and runs a frame so the scripts have started. Tests then act through Play.Do and
 * Player.Frame and check scene objects, GameLogicScript's static fields and the printed lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts share static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        SceneManager.build = Scenes.Build;
        SceneManager.LoadScene("Game");
        Player.Frame(1 / 60f);
    }

    private static ButtonClicked[] Tiles(bool dark)
    {
        return GameObject.FindObjectsOfType<ButtonClicked>().Where(t => t.isActive == dark).ToArray();
    }

    private static void Click(ButtonClicked tile, float seconds = 1 / 60f)
    {
        Play.Do("click " + tile.posX + " " + tile.posY);
        Player.Frame(seconds);
    }

    private string[] Lines => output.ToString().Split('\n');

    [Fact]
    public void MenuStartOpensARound()
    {
        Console.SetIn(new StringReader("Start\n"));
        Play.Main();
        string[] round = Lines.SkipWhile(l => l != "buttons: Start").ToArray();
        Assert.Equal(3, round.Sum(l => l.Count(c => c == '#')));
        Assert.Equal(new[] { "Timer: 30", "Score: 0", "Bar: 0" }, round.Skip(6).Take(3));
    }

    [Fact]
    public void HitScoresTheBarBeforeItAndLightsATileOutsideItsRowAndColumn()
    {
        for (int hit = 0; hit < 30; hit++)
        {
            ButtonClicked[] before = Tiles(true);
            // Frames of a ten-thousandth of a second keep the timer and the bar's fall out of the
            // count, since thirty hits take 0.006 s. The replacement tile is only checked after
            // one more frame.
            Click(before[0], 0.0001f);
            Assert.Equal(2, Tiles(true).Length);
            Player.Frame(0.0001f);
            ButtonClicked lit = Tiles(true).Except(before).Single();
            Assert.True(lit.posX != before[0].posX && lit.posY != before[0].posY);
        }
        // Bar values before the hits: 0, 0.5, ... 2.5, then 3, its maximum, 24 times.
        Assert.Equal(78, GameLogicScript.Score);
        Assert.Equal(30, Lines.Count(l => l == "hit"));
    }

    [Fact]
    public void BarFallsATenthEachTwentiethOfASecondDownToZero()
    {
        Click(Tiles(true)[0], 0.0001f);
        Slider bar = GameObject.FindObjectsOfType<Slider>()[0];
        Player.Frame(0.05f);
        // The first hit leaves the bar at 0.5, so 0.05 s takes it to 0.4. During the following
        // second the Slider's clamp stops it at 0.
        Assert.Equal(0.4f, bar.value, 5);
        Play.Do("wait 1");
        Assert.Equal(0, bar.value);
    }

    [Fact]
    public void MissEndsTheRoundWithOneEndSoundAndOneGameOverScene()
    {
        ButtonClicked miss = Tiles(false)[0];
        Click(miss);
        Click(Tiles(true)[0]);
        Assert.Equal(3, Tiles(true).Length);
        Assert.All(GameObject.FindObjectsOfType<ButtonClicked>(), t => Assert.Equal(t == miss ? Color.red : Color.white, t.GetComponent<SpriteRenderer>().color));
        // After 27 frames past the miss the grid is still up; six more frames bring the GameOver
        // scene. A further second must neither rebuild that scene nor play the end sound again.
        Play.Do("wait 0.45");
        Assert.NotNull(GameObject.Find("Grid"));
        Play.Do("wait 0.1");
        GameObject shown = GameObject.Find("Score");
        Play.Do("wait 1");
        Assert.Same(shown, GameObject.Find("Score"));
        Assert.Single(Lines, "end");
    }

    [Fact]
    public void TimerCountsDownThenEndsTheRound()
    {
        // Thirty seconds of 1/60-second frames bring the text to 0 without ending the round; the
        // end comes within two more one-second frames.
        Play.Do("wait 30");
        Assert.Equal("0", GameObject.Find("Timer").GetComponent<Text>().text);
        Assert.False(GameLogicScript.IsGameOver);
        Player.Frame(1);
        Player.Frame(1);
        Assert.True(GameLogicScript.IsGameOver);
    }

    [Fact]
    public void GameOverShowsTheFinalScoreThenRestartsOrOpensTheMenu()
    {
        for (int hit = 0; hit < 3; hit++)
        {
            Click(Tiles(true)[0], 0.0001f);
        }
        Click(Tiles(false)[0]);
        Play.Do("wait 0.6");
        // The bar values before the three hits are 0, 0.5 and 1, and their whole parts add to 1.
        Assert.Equal("1", GameObject.Find("Score").GetComponent<Text>().text);
        Play.Do("Restart");
        Player.Frame(1 / 60f);
        Assert.Equal(0, GameLogicScript.Score);
        Click(Tiles(false)[0]);
        Play.Do("wait 0.6");
        Play.Do("Menu");
        Player.Frame(1 / 60f);
        Assert.NotNull(GameObject.Find("Start"));
    }

    [Fact]
    public void ShowBlockStateLogsTheGridWithThreeLit()
    {
        Play.Do("Grid ShowBlockState");
        // The counts of "]:" and ":True" in the log are taken as the 16 cells and the 3 lit ones.
        Assert.Equal(16, output.ToString().Split("]:").Length - 1);
        Assert.Equal(3, output.ToString().Split(":True").Length - 1);
    }
}
