/*
 * Tests Pad through Level. Each test builds a new Level, then drives it with Level.Play,
 * EasyButton presses and releases, direct writes to Input, and direct calls on Pad. It checks
 * Pad's fields, the text meshes, the car's body and rigidbody, the GameManager statics and the
 * PlayerPrefs.txt file. The order of steps within a test matters, because every frame advances the
 * same scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PadTests
{
    const float F = Level.F;

    /// <summary>
    /// Returns a gravity vector for a device rolled about Z. 0 gives (0, -1, 0), and 90 gives (1,
    /// 0, 0). Roll(12.5) is about (0.216, -0.976, 0).
    /// </summary>
    static Vector3 Roll(double degrees)
    {
        double radians = degrees * Math.PI / 180;
        return new Vector3((float)Math.Sin(radians), -(float)Math.Cos(radians), 0f);
    }

    [Fact]
    public void Countdown_StepsEachSecond_ThenReady_AndTheRoundEndsAt65s()
    {
        Level level = new Level();
        // After half a second StartInfo has not yet changed. Each further second then shows 3, 2,
        // 1, GO and finally empty, so Ready holds from 5.5 s.
        Level.Play(0.5f);
        Assert.NotNull(GameObject.Find("pub_load(Clone)"));
        Assert.False(level.pad.Menuend.activeSelf);
        Assert.True(level.pad.Menucontrol.activeSelf);
        foreach (string shown in new[] { "3", "2", "1", "GO", "" })
        {
            Assert.False(level.pad.Ready);
            Level.Play(1f);
            Assert.Equal(shown, Level.Text("StartInfo"));
        }
        Assert.True(level.pad.Ready);
        level.pad.score = 42;
        // This reaches 64.5 s with the round still running; the next second crosses 65 s.
        Level.Play(59f);
        Assert.Equal("42", Level.Text("ScoreTxt"));
        Assert.False(level.pad.finish);
        Level.Play(1f);
        Assert.True(level.pad.finish);
    }

    [Fact]
    public void Buttons_SetTheAxes_AndLeanTheBody_WhichEasesBackWithoutSteering()
    {
        Level level = new Level();
        Level.Play(F);
        foreach ((string button, float vertical, float horizontal) in new[] { ("haut", 1f, 0f), ("bas", -1f, 0f), ("gauche", 0f, -1f), ("droite", 0f, 1f) })
        {
            level.body.localPosition = Vector3.zero;
            EasyButton.Press(button);
            // A press moves the body at once, with no frame played. haut gives x = -0.05 and
            // droite gives z = 0.1.
            Assert.Equal(new Vector3(0.05f * -vertical, 0f, 0.1f * horizontal), level.body.localPosition);
            Assert.Equal(vertical, level.pad.vertical);
            Assert.Equal(horizontal, level.pad.horizontal);
            EasyButton.Up(button);
            // Releasing zeroes both axes. Their sum is checked here.
            Assert.Equal(0f, level.pad.vertical + level.pad.horizontal);
        }
        Level.Play(F);
        // The last press was droite, which left z at 0.1. With no steering, one frame eases it
        // back to about 0.09.
        Assert.Equal(0.09f, level.body.localPosition.z, 3);
    }

    [Fact]
    public void Boost_PushesTheCarUpForFireRate_ThenClears()
    {
        Level level = new Level();
        level.pad.fireRate = 0.5f;
        Level.Play(F);
        EasyButton.Press("boost");
        Assert.True(level.pad.boost);
        // One second covers the whole 0.5 s fireRate window, so the boost has ended.
        Level.Play(1f);
        Assert.False(level.pad.boost);
        // 5000 a frame on a mass of 1 for 0.5 s.
        Assert.InRange(level.car.gameObject.rigidbody.velocity.y, 2450f, 2600f);
    }

    [Fact]
    public void Boost_NotInTheAir_NorDuringAnother()
    {
        Level level = new Level();
        level.pad.fireRate = 0.5f;
        Level.Play(F);
        level.pad.inair = true;
        EasyButton.Press("boost");
        Assert.False(level.pad.boost);
        level.pad.inair = false;
        EasyButton.Press("boost");
        // nextFire is set by the first boost. A press 0.25 s later is still inside the 0.5 s
        // window and must leave it unchanged.
        float end = level.pad.nextFire;
        Level.Play(0.25f);
        EasyButton.Press("boost");
        Assert.Equal(end, level.pad.nextFire);
    }

    [Fact]
    public void Tilt_SteersByTheDevicesRoll_AndHidesTheSideButtonsAtGo()
    {
        Level level = new Level();
        // Set after new Level because Clear resets controltype to 0. At 4.5 s the countdown shows
        // GO.
        GameManager.controltype = 2;
        Level.Play(4.5f);
        Assert.Null(GameObject.Find("droite"));
        Assert.Null(GameObject.Find("gauche"));
        Input.acceleration = Roll(12.5);
        Level.Play(F);
        Assert.Equal(0.5f, level.pad.horizontal, 3);
    }

    [Fact]
    public void Tilt_ZeroReadingIsStraight_FullPastTheAngle_OtherTypesKeepTheButtons()
    {
        Level level = new Level();
        GameManager.controltype = 2;
        Level.Play(F);
        Assert.Equal(0f, level.pad.horizontal);
        Input.acceleration = Roll(-40);
        Level.Play(F);
        Assert.Equal(-1f, level.pad.horizontal);
        // The second Level resets controltype to 0. The side buttons survive GO, and the droite
        // press overrides a -40 degree tilt.
        level = new Level();
        Level.Play(4.5f);
        Assert.NotNull(GameObject.Find("droite"));
        EasyButton.Press("droite");
        Input.acceleration = Roll(-40);
        Level.Play(F);
        Assert.Equal(1f, level.pad.horizontal);
    }

    [Fact]
    public void Jump_ScoresTheWholeDegreesTurned_PlaysTheJingle_AndLiftsTheBody()
    {
        Level level = new Level();
        Level.Play(F);
        level.pad.jump_start();
        // Two turns of -200 come to -400 degrees in total. The score must be 399 or 400 whole
        // degrees.
        level.Turn(-200f);
        level.Turn(-200f);
        Assert.Equal(1f, level.body.localPosition.y, 2);
        // Volume is zeroed first so the next assert shows that jump_end raised it to 1. A second
        // later it has faded to between 0.3 and 0.4.
        level.pad.son_app.volume = 0f;
        level.pad.jump_end();
        Assert.InRange(level.pad.score, 399, 400);
        Assert.Equal(1f, level.pad.son_app.volume);
        Level.Play(1f);
        Assert.InRange(level.pad.son_app.volume, 0.3f, 0.4f);
        Assert.Equal(1.5f, level.body.localPosition.y, 2);
    }

    [Fact]
    public void Jump_SmallTurnsAndTurnsBackScoreNothing()
    {
        Level level = new Level();
        Level.Play(F);
        level.pad.son_app.volume = 0f;
        level.pad.jump_start();
        // A 25 degree turn scores nothing. A 180 degree turn out and back also scores nothing, and
        // the volume staying at 0 shows that no jingle played.
        level.Turn(25f);
        level.pad.jump_end();
        level.pad.jump_start();
        level.Turn(180f);
        level.Turn(-180f);
        level.pad.jump_end();
        Assert.Equal(0, level.pad.score);
        Assert.Equal(0f, level.pad.son_app.volume);
    }

    // A round on the given level, with that best and money so far, scoring 300.
    static Level Scored(int inlevel, int best, int money)
    {
        // Clear does not touch inlevel, levelscore or money, so these values survive into the new
        // Level.
        GameManager.inlevel = inlevel;
        GameManager.levelscore[inlevel] = best;
        GameManager.money = money;
        Level level = new Level();
        Level.Play(F);
        level.pad.score = 300;
        return level;
    }

    [Fact]
    public void EndOfRun_ScoresOnce_SavesAndShowsTheEndMenu()
    {
        Level level = Scored(1, 100, 50);
        level.car.crashing = true;
        // After 3.1 s of the crash, 300 beats the best of 100, and money goes from 50 to 300 + 50
        // = 350. The end menu follows 3 s later.
        Level.Play(3.1f);
        Assert.Equal(300, GameManager.levelscore[1]);
        Assert.Equal(350, GameManager.money);
        string[] saved = File.ReadAllLines("PlayerPrefs.txt");
        Assert.Contains("money=350", saved);
        Assert.Contains("levelscore1=300", saved);
        Assert.Equal("Best300", Level.Text("BestScore"));
        Assert.False(level.pad.Menucontrol.activeSelf);
        Assert.NotNull(GameObject.Find("pub_show(Clone)"));
        Assert.False(level.pad.Menuend.activeSelf);
        Level.Play(3f);
        Assert.True(level.pad.Menuend.activeSelf);
    }

    [Fact]
    public void EndOfRun_ALowerScoreKeepsTheBest_AndASecondCrashScoresNothing()
    {
        Level level = Scored(0, 500, 0);
        // The first crash adds 300 to money and keeps the best of 500. The second crash, with a
        // score of 900, changes nothing.
        level.pad.crash();
        level.pad.score = 900;
        level.pad.crash();
        Assert.Equal(500, GameManager.levelscore[0]);
        Assert.Equal(300, GameManager.money);
    }

    [Fact]
    public void Pause_EscapeAfterReadyFlipsTheMenusAndStopsTime()
    {
        Level level = new Level();
        // 5.5 s is where Ready begins. The third Escape pauses again, and releasing next restores
        // timeScale to 1.
        Level.Play(5.5f);
        level.Escape();
        Assert.True(level.pad.Menuend.activeSelf);
        Assert.False(level.pad.Menucontrol.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        level.Escape();
        Assert.False(level.pad.Menuend.activeSelf);
        Assert.True(level.pad.Menucontrol.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        level.Escape();
        EasyButton.Up("next");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Pause_NotBeforeReady_NorInTheMenu()
    {
        Level level = new Level();
        // At 4 s the countdown has not reached Ready, so Escape is ignored.
        Level.Play(4f);
        level.Escape();
        Assert.False(level.pad.Menuend.activeSelf);
        level = new Level("Menu");
        Level.Play(5.5f);
        level.Escape();
        Assert.False(level.pad.Menuend.activeSelf);
    }

    [Fact]
    public void EndMenu_NextReloadsTheLevel_BackGoesToTheMenu_AndAGonePadHearsNothing()
    {
        Level level = new Level("desert");
        Level.Play(F);
        EasyButton.Up("next");
        Assert.Equal("desert", Application.loadedLevelName);
        // Reloading destroyed the Pad, and Unity's bool conversion of a destroyed object is false.
        // Pressing haut afterwards leaves its vertical field at 0.
        Assert.False(level.pad);
        Assert.Null(GameObject.Find("Menuend"));
        EasyButton.Press("haut");
        Assert.Equal(0f, level.pad.vertical);
        level = new Level();
        EasyButton.Up("back");
        Assert.Equal("Menu", Application.loadedLevelName);
        level = new Level();
        // An inactive Pad also ignores the button.
        level.pad.gameObject.SetActive(false);
        EasyButton.Press("haut");
        Assert.Equal(0f, level.pad.vertical);
    }
}
