/*
 * Checks the scene that Level builds: where spawned leaves land and what drag and texture they
 * get, how walking follows the eye, how a released Fire1 blows a gust that shrinks away, and how
 * the zone's score, canvas and reload respond to contacts. The tests share Level's static fields
 * and the engine's state, so each one starts from a freshly opened scene.
 */
using UnityEngine;
using Xunit;
using static Level;

// Each test runs the game's scripts in the example's scene, frame by frame.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so this reload runs before each one, with every
    /// script's Start already done.
    /// </summary>
    public GameTests() => Open();

    [Fact]
    public void LeavesAreScatteredAroundTheSpawner()
    {
        var leaves = Tagged("leaf");
        Assert.Equal(10, leaves.Length);
        foreach (var leaf in leaves)
        {
            var offset = leaf.transform.position - spawner.transform.position;
            // Build's width 4 and length 2 give offsets within ±2 on x and ±1 on z of the spawner.
            Assert.InRange(offset.x, -2f, 2f);
            Assert.InRange(offset.z, -1f, 1f);
            Assert.InRange(leaf.GetComponent<Rigidbody>().drag, 0.5f, 2f);
            Assert.Contains(leaf.GetComponent<Renderer>().material.mainTexture, spawner.leafTextureArray);
        }
    }

    [Fact]
    public void PlayerWalksWhereTheEyeLooksAndStopsOnRelease()
    {
        var eye = player.oculusLeftEye.transform;
        Assert.Equal(eye.forward * 10, Walk("Vertical", 1));
        Assert.Equal(eye.right * 10 * -0.5f, Walk("Horizontal", -0.5f));
        Assert.Equal(new Vector3(0, 0, 0), Walk("Horizontal", 0));
    }

    [Fact]
    public void LettingGoOfFireBlowsOneGustAlongTheNozzle()
    {
        // A frame with nothing released must blow no gust.
        Step();
        Assert.Empty(Tagged("wind"));
        Input.released.Add("Fire1");
        Step(2);
        var gust = Assert.Single(Tagged("wind")).transform;
        Assert.Equal(blower.m_FireTransform.position, gust.position);
        Assert.Equal(blower.m_FireTransform.forward * 8, gust.GetComponent<Rigidbody>().velocity);
        Assert.True(blower.audio.isPlaying);
    }

    [Fact]
    public void GustShrinksUntilItIsDestroyed()
    {
        Input.released.Add("Fire1");
        Step(3);
        // Three frames after the release, the gust's x scale is half of its starting 5.
        Assert.Equal(2.5f, Assert.Single(Tagged("wind")).transform.localScale.x);
        Step(2);
        Assert.Empty(Tagged("wind"));
    }

    [Fact]
    public void LastLeafLeavingShowsTheCanvasAndReloadsFiveSecondsLater()
    {
        var before = zone;
        var leaves = Tagged("leaf");
        foreach (var leaf in leaves) Contact(leaf, true);
        // The player leaving between the entries and the exits must leave the count at 10.
        Contact(player.gameObject, false);
        Assert.Equal("10", zone.score.text);
        foreach (var leaf in leaves)
        {
            Assert.False(zone.canvas.activeSelf);
            Contact(leaf, false);
        }
        Assert.Equal("0", zone.score.text);
        Assert.True(zone.canvas.activeSelf);
        // The last Contact already ran one frame; 8 more reach 4.5 s without a reload, and 2 more
        // bring the new scene with its leaves spawned.
        Step(8);
        Assert.Same(before, zone);
        Step(2);
        Assert.False(zone.canvas.activeSelf);
        Assert.Equal(10, Tagged("leaf").Length);
    }
}
