// The start: Unity's part (the play level "road", as its scene would hold it, and the player loop at 60 frames a
// second) and the player's (buttons, tilt, keys), printing what the player would see.
using System;
using System.IO;
using UnityEngine;

// One frame lasts 1/60 s. Play turns seconds into frames by rounding, so 0.5 s plays 30 frames and
// 6 s plays 360.
const float frame = 1f / 60f;
// This is set before any object exists, since each AddComponent below already runs the script's
// Awake, Main and OnEnable.
Application.loadedLevelName = "road";
// The camera is tagged before the scene is built, because the HUD corners are placed from the
// camera tagged MainCamera, as the HudCorners test checks.
GameObject mainCamera = new GameObject("Main Camera");
mainCamera.tag = "MainCamera";
mainCamera.AddComponent<Camera>();
bord left = new GameObject("corner left").AddComponent<bord>();
left.type = 1;
bord right = new GameObject("corner right").AddComponent<bord>();
right.type = 2;
new GameObject("Help").AddComponent<EasyFontTextMesh>();
EasyFontTextMesh bestScore = new GameObject("BestScore").AddComponent<EasyFontTextMesh>();
EasyFontTextMesh startInfo = new GameObject("StartInfo").AddComponent<EasyFontTextMesh>();
new GameObject("ScoreTxt").AddComponent<EasyFontTextMesh>();
new GameObject("droite");
new GameObject("gauche");
GameObject manager = new GameObject("GameManager");
manager.AddComponent<GameManager>();
manager.AddComponent<dontdestroy>();

// The car is a hierarchy: the root holds the Rigidbody, hull and VehicleParent, the wheel is its
// child and the capsule is the wheel's child. It must be complete before the first frame, when
// CarWheelColScript.Start finds the capsule's WheelEnhance and hands it the root.
GameObject car = new GameObject("car");
Rigidbody carBody = car.AddComponent<Rigidbody>();
carBody.mass = 1000f;
CapsuleCollider hull = car.AddComponent<CapsuleCollider>();
VehicleParent vehicle = car.AddComponent<VehicleParent>();
vehicle.density = 1f;
GameObject body = new GameObject("Body");
body.transform.parent = car.transform;
GameObject wheel = new GameObject("wheel");
wheel.transform.parent = car.transform;
wheel.AddComponent<WheelCollider>().steerAngle = 10f;
CarWheelColScript wheelScript = wheel.AddComponent<CarWheelColScript>();
wheelScript.grip = 1f;
wheelScript.wideFric = 2f;
wheelScript.ebrake = true;
GameObject capsule = new GameObject("capsule");
capsule.transform.parent = wheel.transform;
capsule.AddComponent<CapsuleCollider>();
WheelEnhance enhance = capsule.AddComponent<WheelEnhance>();
WaterScript water = new GameObject("water").AddComponent<WaterScript>();
water.flow = new Vector3(2f, 0f, 0f);

Pad pad = new GameObject("Pad").AddComponent<Pad>();
pad.vehicule = vehicle;
pad.Menuend = new GameObject("Menuend");
pad.Menucontrol = new GameObject("Menucontrol");
pad.pub_load = new GameObject("pub_load");
pad.pub_show = new GameObject("pub_show");
pad.son_app = new GameObject("jingle").AddComponent<AudioSource>();
pad.fireRate = 0.5f;

// Each held button is pressed again before every frame, as a finger resting on the button would
// be.
void Play(float seconds, params string[] held)
{
    for (int i = 0; i < Math.Round(seconds / frame); i++)
    {
        Array.ForEach(held, EasyButton.Press);
        PlayerLoop.Frame(frame);
    }
}

// One frame runs every Start once before anything is read.
Play(frame);
Console.WriteLine("HUD corners: " + left.transform.position + " and " + right.transform.position);
// Frames play one at a time until Pad reports ready. StartInfo is printed only when its text
// changes, with the time to two decimals.
while (!pad.Ready)
{
    string shown = startInfo.Text;
    Play(frame);
    if (startInfo.Text != shown)
    {
        Console.WriteLine("At " + Time.time.ToString("F2") + " s StartInfo reads '" + startInfo.Text + "'");
    }
}

// Both buttons are pressed for 30 frames, then each is released with Up.
Play(0.5f, "haut", "gauche");
Console.WriteLine("Holding haut and gauche: vertical " + pad.vertical + ", horizontal " + pad.horizontal + ", Body at " + body.transform.localPosition);
EasyButton.Up("haut");
EasyButton.Up("gauche");

// There is a single press, then 60 frames with no button held, and the vertical speed is read
// after them.
EasyButton.Press("boost");
Play(1f);
EasyButton.Up("boost");
Console.WriteLine("Boost for " + pad.fireRate + " s: the car rises at " + carBody.velocity.y.ToString("F2") + " m/s");

GameManager.controltype = 2;
// This is gravity as the device feels it when rolled 0.218 rad, about 12.5 degrees: x is the sine
// and y minus the cosine of that angle.
Input.acceleration = new Vector3((float)Math.Sin(0.218), -(float)Math.Cos(0.218), 0f);
Play(frame);
Console.WriteLine("Device rolled 12.5 degrees with tilt control: horizontal " + pad.horizontal.ToString("F2"));
// Tilt is reset so later frames read none.
Input.acceleration = Vector3.zero;

pad.jump_start();
// The car turns 6 degrees a frame while the jump lasts. After 70 frames that is 6 × 70 = 420
// degrees of yaw, stored as is in localEulerAngles, while eulerAngles would report it as 60.
for (int i = 0; i < 70; i++)
{
    car.transform.localEulerAngles = new Vector3(0f, 6f * (i + 1), 0f);
    Play(frame);
}
pad.jump_end();
Console.WriteLine("Jump turning about 420 degrees: score " + pad.score + ", jingle volume " + pad.son_app.volume.ToString("F2"));

carBody.velocity = new Vector3(0f, 0f, 5f);
Console.Write("Through the water: velocity " + carBody.velocity);
for (int i = 0; i < 60; i++)
{
    // The engine here detects no triggers, so the host calls OnTriggerStay on the hull before each
    // of the 60 frames.
    water.OnTriggerStay(hull);
    Play(frame);
}
Console.WriteLine(" before, " + carBody.velocity + " after 1 s");

// The handbrake is held through ControlScript's shared button name, then cleared so later frames
// do not brake.
Input.buttonsHeld.Add(ControlScript.ebrakeButtonStatic);
Play(frame);
Console.WriteLine("Handbrake: capsule forward friction " + enhance.mat.dynamicFriction + ", " + enhance.mat.frictionCombine + " combine");
Input.buttonsHeld.Clear();

// Input.keysDown is emptied at the end of every frame, so each Escape is added just before the
// frame that should see it.
Input.keysDown.Add(KeyCode.Escape);
Play(frame);
Console.WriteLine("Escape: end menu shown " + pad.Menuend.activeSelf + ", control menu shown " + pad.Menucontrol.activeSelf);
Input.keysDown.Add(KeyCode.Escape);
Play(frame);

vehicle.crashing = true;
Play(frame);
// PlayerPrefs.txt lists keys in sorted order. If saveProgress wrote it, its first two lines are
// levelscore0 and levelscore1, and money comes last.
Console.WriteLine("Crash: " + bestScore.Text + ", money " + GameManager.money + ", saved " + string.Join(" ", File.ReadAllLines("PlayerPrefs.txt"), 0, 2));
Play(6f);
// The name carries the (Clone) suffix that Instantiate adds, and Find returns only an active
// object.
Console.WriteLine("6 s later: " + GameObject.Find("pub_show(Clone)").name + " shown, end menu shown " + pad.Menuend.activeSelf);

EasyButton.Up("next");
// !pad uses Object's bool conversion, which is false once LoadLevel has destroyed the Pad. The
// manager tests true because its dontdestroy component kept it through the load.
Console.WriteLine("Next: level " + Application.loadedLevelName + " reloaded, Pad gone " + !pad + ", GameManager kept " + (bool)manager);
