/*
 * Builds a fresh scene for each Pad test and runs it frame by frame. The Level constructor first
 * reloads the named level and resets the static control type and input through Clear. It then
 * creates the three text meshes, the droite and gauche objects, a car with a Body child, and a Pad
 * wired to all of them. Play, Escape and Turn move time forward in fixed 60 Hz frames through
 * PlayerLoop.Frame. Text reads the current string of a named text mesh.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh play level with what Pad expects of its scene.
public class Level
{
    /// <summary>
    /// One frame at 60 frames a second; every time step the helpers take is a count of these.
    /// </summary>
    public const float F = 1f / 60f;

    public readonly Pad pad;

    public readonly VehicleParent car;

    public readonly Transform body;

    /// <summary>
    /// name chooses the level that Clear loads; tests pass "desert" or "Menu" to get a different
    /// scene.
    /// </summary>
    public Level(string name = "road")
    {
        // Runs before anything is built, so the new objects are created after the level load and
        // the reset input.
        Clear(name);
        foreach (string text in new[] { "BestScore", "StartInfo", "ScoreTxt" })
        {
            new GameObject(text).AddComponent<EasyFontTextMesh>();
        }
        new GameObject("droite");
        new GameObject("gauche");
        this.car = Car(1f);
        this.body = new GameObject("Body").transform;
        this.body.parent = this.car.transform;
        this.pad = new GameObject("Pad").AddComponent<Pad>();
        this.pad.vehicule = this.car;
        this.pad.Menuend = new GameObject("Menuend");
        this.pad.Menucontrol = new GameObject("Menucontrol");
        this.pad.pub_load = new GameObject("pub_load");
        this.pad.pub_show = new GameObject("pub_show");
        this.pad.son_app = new GameObject("jingle").AddComponent<AudioSource>();
    }

    // Unloads the last test's scene and lets go of the device.
    public static void Clear(string level)
    {
        Application.LoadLevel(level);
        GameManager.controltype = 0;
        Input.acceleration = Vector3.zero;
        Input.buttonsHeld.Clear();
        Input.axes.Clear();
    }

    public static VehicleParent Car(float density)
    {
        GameObject car = new GameObject("car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<CapsuleCollider>();
        VehicleParent vehicle = car.AddComponent<VehicleParent>();
        vehicle.density = density;
        return vehicle;
    }

    public static void Play(float seconds)
    {
        // Rounds to whole frames: Play(0.5f) runs 30 frames and Play(F) runs exactly one.
        for (int i = 0; i < System.Math.Round(seconds / F); i++)
        {
            PlayerLoop.Frame(F);
        }
    }

    public void Escape()
    {
        // Queues the key, then runs a single frame in which Pad can read it.
        Input.keysDown.Add(KeyCode.Escape);
        Play(F);
    }

    // Turns the car about Y in 40 frames.
    public void Turn(float degrees)
    {
        for (int i = 0; i < 40; i++)
        {
            // Each frame adds a fortieth of the angle: Turn(-200f) adds -5 degrees a frame.
            this.car.transform.localEulerAngles += new Vector3(0f, degrees / 40, 0f);
            Play(F);
        }
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<EasyFontTextMesh>().Text;
    }
}
