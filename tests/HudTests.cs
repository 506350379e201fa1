/*
 * The HUD and the menus are checked through Engine.screen, the log and PlayerPrefs. HudTests start
 * from Play.Level, while MenuTests.Menu resets the engine, stores a saved level, loads the menu
 * scene and draws one frame before any tap. Taps are given as screen coordinates, so moving a
 * button changes the numbers here. The tests set static state such as PlayerPrefs and
 * Time.timeScale, so they rely on Play turning off parallel test runs.
 */
using UnityEngine;
using Xunit;
using static Play;

public class HudTests
{
    [Fact]
    public void TheHudShowsLifePauseAndDeath()
    {
        Level();
        Game.Frame();
        Assert.Contains("\"100\"", Engine.screen);
        // A time scale of zero is what the HUD is expected to show as paused. It is set back to 1
        // before the damage, so the rest runs unpaused.
        Time.timeScale = 0;
        Game.Frame();
        Assert.Contains("\"pause\"", Engine.screen);
        Time.timeScale = 1;
        // 100 damage takes the life shown as "100" down to the death screen.
        GameObject.Find("Player").SendMessage("ApplyDamagePlayer", 100);
        Game.Frame();
        Assert.Contains("\"you  dead\"", Engine.screen);
    }

    [Fact]
    public void DeathRemovesTheWeaponAndOffersReplayMenuAndQuit()
    {
        Level();
        Game.Frame();
        GameObject.Find("Player").SendMessage("ApplyDamagePlayer", 100);
        Game.Run(0.5f); // every GUI pass repeats the death steps
        Assert.DoesNotContain(Engine.log, line => line.Contains("error"));
        Assert.Null(GameObject.Find("WEAPON"));
        Assert.Null(GameObject.Find("Fire"));
        Assert.False(Get<my_MSP>("Player").enabled);
        // On the death menu the top button is expected to quit and the bottom one to restore life
        // to 100. After a second death, the middle one loads a scene holding a newgame object.
        Game.Tap(400, 150);
        Assert.True(Logged("quit"));
        Game.Tap(400, 270);
        Assert.Equal(100, Get<AnimationController_1>("Player").life);
        GameObject.Find("Player").SendMessage("ApplyDamagePlayer", 100);
        Game.Frame();
        Game.Tap(400, 210);
        Assert.NotNull(GameObject.Find("newgame"));
    }

    [Theory]
    [InlineData(false, false, "load_level", 4)]
    [InlineData(true, false, "menu", 3)]
    [InlineData(false, true, "menu", 3)]
    public void WalkingIntoTheOpenFinishMovesOn(bool last_level, bool update_version, string loaded, int level)
    {
        Level();
        PlayerPrefs.SetInt("level", 3);
        ac finish = Get<ac>("trigger_finish");
        finish.last_level = last_level;
        finish.update_version = update_version;
        Goto(0, -10);
        Game.Frame();
        Assert.False(finish.end_level); // the finish is shut until the door opens
        finish.SendMessage("On_off");
        Game.Frame();
        Assert.True(Logged("load level " + loaded));
        Assert.Equal(level, PlayerPrefs.GetInt("level"));
        // The store page should open exactly when update_version is set, so the log check is
        // compared with the flag itself.
        Assert.Equal(update_version, Logged("open https://play.google.com/store/apps/details?id=com.example.zombiegame"));
    }
}

public class MenuTests
{
    static void Menu(int level = 0)
    {
        Engine.Reset();
        PlayerPrefs.SetInt("level", level);
        Game.Load("menu");
        Game.Frame();
    }

    [Fact]
    public void NewGameStartsLevelOneAndQuitQuits()
    {
        Menu(5);
        Game.Tap(400, 115);
        Assert.True(Logged("quit"));
        Game.Tap(400, 365);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Theory]
    [InlineData(3, 3)]
    [InlineData(0, 1)]
    public void ResumeLoadsTheSavedLevelOrLevelOne(int saved, int level)
    {
        Menu(saved);
        // With nothing saved (0), Resume is expected to store level 1, and in both rows scene
        // index 1 is loaded.
        Game.Tap(400, 198);
        Assert.Equal(level, PlayerPrefs.GetInt("level"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void HelpPausesAndTapsAreIgnoredWhilePaused()
    {
        Menu();
        Game.Tap(400, 282);
        Assert.Equal(0, Time.timeScale);
        // While help holds timeScale at 0, the new-game tap should do nothing, so the menu scene
        // at index 0 stays loaded.
        Game.Tap(400, 365);
        Assert.Equal(0, Application.loadedLevel);
    }
}
