/*
 * Drives the game through CScene with seed 1 to check app-level flows. A restart deals a fresh
 * klondike game in the same mode, and leaving asks for confirmation first. The credits open a site
 * on a click and close with their button. Pause freezes the clock and mutes the sound.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// restart, leaving through the confirm panel, credits, pause
public class AppTests
{
    [Fact]
    public void restartDealsANewGameInTheSameMode()
    {
        CScene oScene = CScene.play(1, "klondike easy", "drag 6.24 5.38 11.79 4.57", "click 12.4 7.3");
        Assert.Equal("klondike_game", CEngine.s_szScene);
        Assert.Equal(52, oScene.cards().Count);
        // A fresh deal leaves 24 cards in the stock: 52 minus the 28 dealt to the seven tableau
        // piles.
        Assert.Equal(24, oScene.at(3.12f, 5.37f).Count);
        Assert.Equal("SCORE 0", oScene.text("score"));
        // In easy mode a click on the stock turns one card, so exactly one card lies on the waste.
        Assert.Single(CScene.run("click 3.12 5.37").at(4.23f, 5.37f));
    }

    [Fact]
    public void leavingAsksFirst_noStays_yesGoesToTheMenu()
    {
        CScene oScene = CScene.play(1, "spider 0", "click 13.2 7.3");
        Assert.Equal(new[] { "WARNING", "DO YOU REALLY WANT TO LEAVE THE GAME?" }, oScene.aEntry.Where(e => e.szName == "Text").Select(e => e.szWhat.Trim('"')));
        oScene = CScene.run("click 5.33 2.84");
        Assert.Null(oScene.get("general_panel"));
        oScene = CScene.run("drag 7.05 5.53 6.24 5.30");
        Assert.Equal("1", oScene.text("moves"));

        CScene.run("click 13.2 7.3", "click 8.33 2.84");
        Assert.Equal("menu", CEngine.s_szScene);
    }

    [Fact]
    public void creditsOpen_aClickOpensTheSite_theButtonCloses()
    {
        CScene oScene = CScene.play(1, "credits");
        Assert.Equal("CREDITS", oScene.aEntry.First(e => e.szName == "Text").szWhat.Trim('"'));
        CScene.run("click 5 5");
        Assert.Equal("http://www.gartazo.com/", Application.s_aOpenedURL.Single());
        Assert.Empty(CScene.run("click 9.33 5.84").aEntry);
    }

    [Fact]
    public void pauseStopsTheTimeAndMutes_resumeRestoresBothAsTheAudioSettingSays()
    {
        CScene.play(1, "klondike easy", "pause", "wait 5");
        Assert.Equal(0, AudioListener.volume);
        // Five seconds waited while paused leave the clock at zero.
        Assert.Equal("TIME 00:00", CScene.run().text("time"));
        CScene oScene = CScene.run("resume", "wait 2");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("TIME 00:02", oScene.text("time"));
        // With audio switched off, resume keeps the sound muted. The finally block restores the
        // static flag so that later tests start with audio on.
        CMain.s_bAudioActive = false;
        try { CScene.run("pause", "resume"); }
        finally { CMain.s_bAudioActive = true; }
        Assert.Equal(0, AudioListener.volume);
    }
}
