/*
 * Drives the range through the shared play helpers and checks its visual effects and its debug
 * keys. It covers the player's fade-in, the aim marker's height, the log printed by a press and
 * release on the throw area, the debug-build keys for wear and saves, and a push given to a disc
 * in flight.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The effects and the debug keys.</summary>
public class EffectTests : Play
{
    [Fact]
    public void PlayerFadesInAndTheAimMarkerSitsOnTheGround()
    {
        Start();
        var player = Get<playerShader>("pelaaja");
        Assert.InRange(player.echoAlpha, 0.5f, 0.6f);
        Run("wait 0.6");
        Assert.Equal(1f, player.echoAlpha);
        // The marker stays at y 0.25 before play, and it stays there again after the aim has moved
        // for a second.
        Assert.Equal(0.25f, Host.Find("tahtain/maassa").transform.position.y, 3);
        Open();
        Run("press powerDown", "wait 1", "release powerDown", "wait 0.1");
        Assert.Equal(0.25f, Host.Find("tahtain/maassa").transform.position.y, 3);
    }

    [Fact]
    public void ThrowAreaLogsPressAndRelease()
    {
        Start();
        // Replace drops carriage returns so that the expected log also matches Windows line
        // endings.
        Assert.Equal("alas\nylös\n", Run("press pelaaja", "release pelaaja").Replace("\r", ""));
    }

    [Fact]
    public void InADevelopmentBuildKeyOneWearsTheDiscInHandAndSavesItKeyZeroDeletesTheSaves()
    {
        Start(Disc("Buzzz_z"));
        Debug.isDebugBuild = false;
        try { Run("click powerPlus", "hold 1 0.1", "hold 0 0.04"); } finally { Debug.isDebugBuild = true; }
        // Field 9 of a record is wear. With the debug flag off, key 1 leaves it at 0.
        Assert.Equal("0", Saved()[0].Split(',')[9]);
        Run("hold 1 0.1");
        Assert.Equal("5", Saved()[0].Split(',')[9]);
        Run("hold 0 0.04");
        Assert.Empty(Directory.GetFiles(Saves));
    }

    [Fact]
    public void KeyAPushesTheDiscInFlight()
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        Open();
        float calm = Landed(Throw("powerDown", 1));
        float pushed = Landed(Run("press pelaaja", "release pelaaja", "wait 0.3", "hold A 0.1", "wait 6"));
        Assert.NotEqual(calm, pushed, 1);
    }
}
