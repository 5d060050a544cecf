// Plays the engine's part: builds the scene, feeds input and contacts, runs frames, prints each job.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Level;
using static System.Console;

// Open builds the scene and runs one frame, so every script's Start has run before the leaves are
// looked up.
Open();
// The array keeps these leaf objects; after a reload they are no longer in the scene, and later
// lookups by tag find the new ones instead.
var leaves = Tagged("leaf");
foreach (var leaf in leaves)
{
    WriteLine($"leaf at {leaf.transform.position}, drag {leaf.GetComponent<Rigidbody>().drag:F2}, "
        + $"texture {leaf.GetComponent<Renderer>().material.mainTexture.name}");
    // Each entry is reported to the zone's scripts and followed by one frame, so the score printed
    // below reflects every entry.
    Contact(leaf, true);
}
WriteLine($"score {zone.score.text}");

// Euler(-20, 30, 0) tilts the eye up and turns it right, so forward is about (0.47, 0.34, 0.81)
// and right about (0.87, 0.00, -0.50).
var eye = player.oculusLeftEye.transform;
WriteLine($"eye forward {eye.forward}, right {eye.right}");
// Each call replaces the held axes, so the other axis reads 0; the last pair leaves Horizontal
// held at 0 for the frames that follow.
foreach (var (axis, value) in new[] { ("Vertical", 1f), ("Horizontal", -0.5f), ("Horizontal", 0f) })
    WriteLine($"{axis} {value}: velocity {Walk(axis, value)}");

// Nothing is released in this frame, so the count shows what a plain frame produces.
Step();
WriteLine($"Fire1 held: gusts {Tagged("wind").Length}");
// Engine.Step clears the released set at the end of the next frame, so GetButtonUp reports Fire1
// during that frame's Update only.
Input.released.Add("Fire1");
Step();
// The gust is taken before the loop below, and its Transform stays readable after the object
// leaves the scene.
var gust = Tagged("wind")[0].transform;
// The nozzle's Euler(0, 45, 0) gives a forward of about (0.71, 0.00, 0.71).
var nozzle = blower.m_FireTransform;
WriteLine($"Fire1 let go: gusts {Tagged("wind").Length}, audio playing {blower.audio.isPlaying}, gust at {gust.position}, "
    + $"velocity {gust.GetComponent<Rigidbody>().velocity}; nozzle at {nozzle.position}, forward {nozzle.forward}");
// Prints before each frame and stops once no active object tagged wind remains in the scene.
for (; Tagged("wind").Length > 0; Step()) WriteLine($"gust x scale {gust.localScale.x:F2}");
WriteLine("gust destroyed");

// Build reassigns zone whenever it runs, so comparing with this reference shows whether the scene
// was loaded again.
var before = zone;
// The player's exit is reported first, apart from the leaves', then each leaf leaves with a frame
// after it.
foreach (var left in leaves.Prepend(player.gameObject))
{
    Contact(left, false);
    WriteLine($"{left.name} left: score {zone.score.text}, canvas shown {zone.canvas.activeSelf}");
}
// Ten frames of 0.5 s make the 5 s; a load asked for during a frame happens at that frame's end,
// and the new scene's scripts start in the next frame.
Step(10);
WriteLine($"5 s later: scene loaded again {zone != before}, leaves {Tagged("leaf").Length}, canvas shown {zone.canvas.activeSelf}");

// The game's scene, with its Inspector values, and the engine's part.
public static class Level
{
    /// <summary>
    /// Build sets these on each load, so they name the current scene's objects, while references
    /// kept elsewhere still point at the old ones.
    /// </summary>
    public static LeafSpawn spawner;
    public static finish zone;
    public static blowWind blower;
    public static walking player;

    // Loads this scene as build index 0 and runs a frame.
    public static void Open()
    {
        // Index 0 maps to Build, so a LoadScene(0) from game code rebuilds this same scene.
        SceneManager.scenes = new Action[] { Build };
        Engine.Load(0);
        Step();
    }

    public static void Step(int frames = 1)
    {
        // Every frame is 0.5 s of frame time, so Step(4) advances 2 s.
        for (var i = 0; i < frames; i++) Engine.Step(0.5f);
    }

    /// <summary>
    /// Only active objects in the scene count; templates made with inScene false never appear.
    /// </summary>
    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    // As physics would report it.
    public static void Contact(GameObject other, bool entered)
    {
        // Only the zone's scripts hear of the contact; the other object's scripts get no message.
        Engine.Trigger(zone.gameObject, other.GetComponent<Collider>(), entered);
        Step();
    }

    // Holds this axis alone for a frame.
    public static Vector3 Walk(string axis, float value)
    {
        // A new dictionary drops whatever axis was held before, so that axis reads 0 through
        // GetValueOrDefault.
        Input.axes = new() { [axis] = value };
        Step();
        return player.GetComponent<Rigidbody>().velocity;
    }

    static void Build()
    {
        // The template is kept out of the scene, so only its copies are found by tag; its Collider
        // is what Contact passes, and its Renderer holds the texture printed above.
        var leaf = new GameObject("leaf", false) { tag = "leaf" };
        leaf.AddComponent<Rigidbody>();
        leaf.AddComponent<Renderer>();
        leaf.AddComponent<Collider>();
        spawner = new GameObject("spawner").AddComponent<LeafSpawn>();
        spawner.transform.position = new Vector3(0, 0, 10);
        (spawner.dragValue_1, spawner.dragValue_2) = (0.5f, 2);
        (spawner.spawnRectWidth, spawner.spawnRectLength, spawner.spawnQuantity) = (4, 2, 10);
        spawner.spawnObject = leaf;
        spawner.leafTextureArray = new Texture[] { new() { name = "brown" }, new() { name = "red" } };

        zone = new GameObject("finish").AddComponent<finish>();
        zone.gameObject.AddComponent<Collider>();
        zone.score = new GameObject("score").AddComponent<Text>();
        zone.canvas = new GameObject("canvas");
        zone.canvas.SetActive(false);

        // Also a template kept out of the scene; each copy starts with this x scale of 5, which
        // the shrinking prints begin from.
        var gust = new GameObject("gust", false) { tag = "wind" };
        gust.transform.localScale = new Vector3(5, 1, 1);
        gust.AddComponent<Wind>();
        blower = new GameObject("blower").AddComponent<blowWind>();
        blower.gameObject.AddComponent<AudioSource>();
        (blower.m_wind, blower.wind_velocity) = (gust.AddComponent<Rigidbody>(), 8);
        var nozzle = blower.m_FireTransform = new GameObject("nozzle").transform;
        (nozzle.position, nozzle.rotation) = (new Vector3(0, 1, 1), Quaternion.Euler(0, 45, 0));

        player = new GameObject("player").AddComponent<walking>();
        player.gameObject.AddComponent<Rigidbody>();
        player.gameObject.AddComponent<Collider>();
        player.oculusLeftEye = new GameObject("eye");
        player.oculusLeftEye.transform.rotation = Quaternion.Euler(-20, 30, 0);
    }
}
