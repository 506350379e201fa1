/*
 * Each test loads the level with Play.Level and triggers one effect by a message, a key or a
 * frame. It then reads the result from a renderer, Engine.screen, the log or a file. Logged only
 * needs the text to end a log line.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class EffectTests
{
    [Fact]
    public void TheGunFlashBlinks()
    {
        Level();
        GameObject.Find("flash").SendMessage("Flash_Gun");
        Assert.True(Get<Renderer>("flash").enabled);
        Game.Run(0.1f);
        Assert.False(Get<Renderer>("flash").enabled);
    }

    [Fact]
    public void TheCrosshairIsCentred()
    {
        Level();
        Game.Frame();
        // The text comes from Rect.ToString: a 32 by 32 box at (384, 224) has its centre at (400,
        // 240).
        Assert.Contains("crosshair (384, 224, 32, 32)", Engine.screen);
    }

    [Fact]
    public void LevelCompletePlaysItsSound()
    {
        Level();
        GameObject.Find("level_complete").SendMessage("Level_complete");
        Assert.True(Logged("sound level_complete level_complete"));
    }

    [Fact]
    public void HoldingSpaceSavesAScreenshot()
    {
        Level();
        // Deleting the file first means File.Exists can only pass if this key press wrote it.
        File.Delete("screen.png");
        Game.Key("space");
        Assert.True(File.Exists("screen.png") && Logged("screenshot screen.png"));
    }

    [Fact]
    public void SetColorPaintsItsRenderer()
    {
        Level();
        GameObject.Find("color_box").SendMessage("Set_color_main", Color.green);
        Assert.Equal(Color.green, Get<Renderer>("color_box").material.color);
    }

    [Fact]
    public void AudioScriptBringsAnAudioSource()
    {
        Level();
        Assert.NotNull(Get<AudioSource>("audio"));
    }
}
