/*
 * Runs one play session for the vehicle. Start spawns pub_load, finds the HUD text and runs the
 * ready coroutine. That coroutine counts down, sets Ready, and ends the round through crash 60
 * seconds later. Button events and device tilt write the vertical, horizontal and boost fields,
 * while LateUpdate applies boost force, tracks yaw during jumps and eases the body offsets.
 * jump_start must precede jump_end because it seeds lastPoint and totalRotation, which LateUpdate
 * accumulates while inair is true. crash runs once, banks the score into GameManager and shows the
 * end menu after a delay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class Pad : MonoBehaviour
{
    /// <summary>
    /// The driven vehicle. Every physics, jump and body step in this class is skipped while it is
    /// null, and its crashing flag ends the round.
    /// </summary>
    public VehicleParent vehicule;

    /// <summary>
    /// Forward input in -1..1: 1 while the up or boost button is held, -1 for down, and 0 on
    /// release.
    /// </summary>
    public float vertical;

    /// <summary>
    /// Steering input in -1..1, set by the left and right buttons, or set every frame from device
    /// tilt when GameManager.controltype is 2.
    /// </summary>
    public float horizontal;

    /// <summary>
    /// True from a boost press until the first LateUpdate after Time.time passes nextFire. While it
    /// is true no new boost can start.
    /// </summary>
    public bool boost;

    /// <summary>
    /// Default values: forward starts true, and a tilt of 25 degrees either side gives full
    /// steering.
    /// </summary>
    public Pad()
    {
        this.forward = true;
        this.fullTiltAngle = 25f;
    }

    /// <summary>
    /// Resets input, spawns pub_load, finds the HUD text objects by name, hides both menus and
    /// starts the countdown. The Find calls need those objects to exist in the scene.
    /// </summary>
    public void Start()
    {
        this.vertical = 0f;
        this.horizontal = 0f;
        UnityEngine.Object.Instantiate(this.pub_load, Vector3.zero, Quaternion.identity);
        this.help = GameObject.Find("Help");
        this.BestScore = GameObject.Find("BestScore").GetComponent("EasyFontTextMesh") as EasyFontTextMesh;
        this.StartInfo = GameObject.Find("StartInfo").GetComponent("EasyFontTextMesh") as EasyFontTextMesh;
        this.ScoreTxt = GameObject.Find("ScoreTxt").GetComponent("EasyFontTextMesh") as EasyFontTextMesh;
        this.Menuend.SetActive(false);
        this.Menucontrol.SetActive(false);
        this.StartCoroutine(this.ready());
        if (Application.loadedLevelName == "road")
        {
            Debug.Log("road");
            this.forward = false;
        }
    }

    /// <summary>
    /// finish makes this run once, although both the per-frame crashing check and the 60-second
    /// timer call it. The level's best score only rises, but money gains the full score each round:
    /// with best 300 and score 200, best stays 300 and money grows by 200.
    /// </summary>
    public void crash()
    {
        if (!this.finish)
        {
            this.finish = true;
            this.StartCoroutine(this.fini());
            if (GameManager.levelscore[GameManager.inlevel] < this.score)
            {
                GameManager.levelscore[GameManager.inlevel] = this.score;
            }
            GameManager.money += this.score;
            GameManager.saveProgress();
            // Concatenates with no separator, so a best of 300 shows as Best300.
            this.BestScore.Text = RuntimeServices.op_Addition("Best", GameManager.levelscore[GameManager.inlevel]);
            this.Menucontrol.SetActive(false);
        }
    }

    /// <summary>
    /// Started by crash. It spawns pub_show after 3 seconds and shows the end menu 3 seconds later,
    /// 6 seconds after the crash.
    /// </summary>
    public IEnumerator fini()
    {
        yield return new WaitForSeconds(3f);
        UnityEngine.Object.Instantiate(this.pub_show, Vector3.zero, Quaternion.identity);
        yield return new WaitForSeconds(3f);
        this.Menuend.SetActive(true);
    }

    /// <summary>
    /// Shows 3, 2, 1 and GO one second apart starting after 1 second, then clears the text and sets
    /// Ready 5 seconds in. It then calls crash 60 seconds later, 65 seconds after start, which does
    /// nothing if the round already ended.
    /// </summary>
    public IEnumerator ready()
    {
        this.Menucontrol.SetActive(true);
        this.son_app.volume = 1f;
        yield return new WaitForSeconds(1f);
        this.StartInfo.Text = "3";
        yield return new WaitForSeconds(1f);
        this.StartInfo.Text = "2";
        yield return new WaitForSeconds(1f);
        this.StartInfo.Text = "1";
        yield return new WaitForSeconds(1f);
        this.StartInfo.Text = "GO";
        // In this mode tilt drives horizontal, so the on-screen left and right buttons are hidden.
        if (GameManager.controltype == 2)
        {
            GameObject.Find("droite").SetActive(false);
            GameObject.Find("gauche").SetActive(false);
        }
        yield return new WaitForSeconds(1f);
        this.StartInfo.Text = string.Empty;
        this.Ready = true;
        yield return new WaitForSeconds(60f);
        this.crash();
    }

    /// <summary>
    /// On take-off, records the flattened forward heading as the reference for LateUpdate's yaw
    /// tracking and zeroes the accumulated rotation.
    /// </summary>
    public void jump_start()
    {
        if (this.vehicule != null)
        {
            this.jump_rotation = this.vehicule.gameObject.transform.eulerAngles;
            this.inair = true;
            this.calcul_rotation = 0f;
            this.totalRotation = 0f;
            this.lastPoint = this.vehicule.gameObject.transform.TransformDirection(Vector3.forward);
            // Dropping y keeps only the heading in the ground plane, so pitch and roll during the
            // jump add no rotation.
            this.lastPoint.y = 0;
        }
    }

    /// <summary>
    /// Scores the landing by the absolute yaw turned in the air, only above 25 degrees. A full spin
    /// of -360 adds 360, while 20 adds nothing and does not restart the sound.
    /// </summary>
    public void jump_end()
    {
        if (this.vehicule != null)
        {
            if (!(Mathf.Abs(this.totalRotation) <= 25f))
            {
                // Sets the sound back to full volume; LateUpdate then fades it out.
                this.son_app.volume = 1f;
                this.score = (int)(this.score + Mathf.Abs(this.totalRotation));
            }
            Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.totalRotation, " end jump "), this.calcul_rotation));
            this.inair = false;
            this.calcul_rotation = 0f;
        }
    }

    /// <summary>
    /// Each frame this fades the sound, refreshes the score text, maps tilt to steering, applies
    /// crash, boost and jump tracking, eases the body offsets and handles the Escape pause toggle.
    /// </summary>
    public void LateUpdate()
    {
        // Lerping toward 0 by deltaTime each frame gives a roughly exponential fade. At 60 fps a
        // volume of 1 drops to about 0.983 after one frame.
        this.son_app.volume = Mathf.Lerp(this.son_app.volume, 0f, Time.deltaTime);
        this.ScoreTxt.Text = this.score.ToString();
        Vector3 acceleration = Input.acceleration;
        float tiltAngle = 0f;
        // With no accelerometer reading, tiltAngle stays 0, which maps to centred steering.
        if (acceleration != Vector3.zero)
        {
            if (this.forward)
            {
                tiltAngle = (Mathf.Atan2(Input.acceleration.x, -Input.acceleration.y) * Mathf.Rad2Deg) + this.centreAngleOffset;
            }
            else if (!this.forward)
            {
                tiltAngle = (Mathf.Atan2(Input.acceleration.x, -Input.acceleration.y) * Mathf.Rad2Deg) + this.centreAngleOffset;
            }
        }
        // Maps -fullTiltAngle..fullTiltAngle onto -1..1 and clamps outside it. With 25, an angle
        // of 12.5 gives InverseLerp 0.75 and a tilt of 0.5, and 40 gives 1.
        float tilt = (Mathf.InverseLerp(-this.fullTiltAngle, this.fullTiltAngle, tiltAngle) * 2f) - 1f;
        if (GameManager.controltype == 2)
        {
            this.horizontal = tilt;
        }
        if (this.vehicule != null)
        {
            if (this.vehicule.crashing)
            {
                this.crash();
            }
            // Until Time.time passes nextFire, the vehicle is pushed along its up axis with a
            // force of 5000 each frame. After that, boost clears.
            if (!(Time.time <= this.nextFire))
            {
                this.boost = false;
            }
            else 
            {
                this.vehicule.gameObject.rigidbody.AddForce(this.vehicule.gameObject.transform.up * 5000);
            }
            if (this.inair)
            {
                Vector3 heading = this.vehicule.transform.TransformDirection(Vector3.forward);
                heading.y = 0;
                // Vector3.Angle is unsigned, so the sign of the cross product's y gives the turn
                // direction. Summing per-frame steps lets totalRotation go past 180, so a full
                // spin reaches about 360.
                float step = Vector3.Angle(this.lastPoint, heading);
                if (!((Vector3.Cross(this.lastPoint, heading)).y >= 0))
                {
                    step *= -1;
                }
                this.totalRotation += step;
                this.lastPoint = heading;
            }
            // Body is found by name and cached; the search repeats each frame until such an object
            // exists.
            if (this.body == null)
            {
                this.body = GameObject.Find("Body");
            }
            if (this.body != null)
            {
                // Body height eases toward 1 in the air and 1.5 on the ground, at rate 6 per
                // second.
                if (this.inair)
                {
                    float height = Mathf.Lerp(this.body.transform.localPosition.y, 1f, Time.deltaTime * 6f);
                    Vector3 localPosition = this.body.transform.localPosition;
                    localPosition.y = height;
                    this.body.transform.localPosition = localPosition;
                }
                else 
                {
                    float height = Mathf.Lerp(this.body.transform.localPosition.y, 1.5f, Time.deltaTime * 6f);
                    Vector3 localPosition = this.body.transform.localPosition;
                    localPosition.y = height;
                    this.body.transform.localPosition = localPosition;
                }
                // With no steering input, the sideways lean set in On_ButtonPress eases back to 0.
                if (horizontal == 0)
                {
                    float depth = Mathf.Lerp(this.body.transform.localPosition.z, 0f, Time.deltaTime * 6f);
                    Vector3 localPosition = this.body.transform.localPosition;
                    localPosition.z = depth;
                    this.body.transform.localPosition = localPosition;
                }
            }
        }
        // Escape pauses only in play scenes and only after the countdown. Each press toggles both
        // menus and flips timeScale between 0 and 1.
        if (Application.loadedLevelName != "Menu" && Application.loadedLevelName != "CarSelect" && Application.loadedLevelName != "LevelSelect" && Input.GetKeyDown(KeyCode.Escape) && this.Ready)
        {
            Debug.Log("pause");
            this.Menuend.SetActive(!this.Menuend.activeSelf);
            this.Menucontrol.SetActive(!this.Menucontrol.activeSelf);
            if (Time.timeScale == 1)
            {
                Time.timeScale = 0f;
            }
            else 
            {
                Time.timeScale = 1f;
            }
        }
    }

    /// <summary>
    /// End-of-round menu, also toggled as the pause menu.
    /// </summary>
    public GameObject Menuend;

    /// <summary>
    /// On-screen driving controls, shown during play and hidden when the round ends.
    /// </summary>
    public GameObject Menucontrol;

    public GameObject spine;

    public EasyFontTextMesh BestScore;

    public EasyFontTextMesh StartInfo;

    /// <summary>
    /// Set when the countdown finishes; the pause toggle needs it.
    /// </summary>
    public bool Ready;

    /// <summary>
    /// Degrees added to the tilt angle before mapping, shifting the neutral position.
    /// </summary>
    public float centreAngleOffset;

    public bool forward;

    /// <summary>
    /// Tilt in degrees either side of centre that gives full steering.
    /// </summary>
    public float fullTiltAngle;

    /// <summary>
    /// Points for the round, raised by jump rotation in jump_end and banked in crash.
    /// </summary>
    public int score;

    public EasyFontTextMesh ScoreTxt;

    public void set_direction(Vector3 vv)
    {
    }

    public Vector3 start_jump_vector;

    public bool bool_jump;

    /// <summary>
    /// Visual body moved for lean and hop; LateUpdate finds it by name if it is unset.
    /// </summary>
    public GameObject body;

    /// <summary>
    /// Time.time at which the current boost stops pushing.
    /// </summary>
    public float nextFire;

    /// <summary>
    /// Boost duration in seconds, added to Time.time when a boost starts.
    /// </summary>
    public float fireRate;

    public GameObject pub_load;

    public GameObject pub_show;

    public AudioSource son_app;

    public GameObject help;

    /// <summary>
    /// Set by crash so the end-of-round steps run a single time.
    /// </summary>
    public bool finish;

    public Vector3 jump_rotation;

    public bool inair;

    public float calcul_rotation;

    /// <summary>
    /// Signed yaw in degrees accumulated since jump_start.
    /// </summary>
    private float totalRotation;

    /// <summary>
    /// Flattened forward heading from the previous frame of a jump.
    /// </summary>
    private Vector3 lastPoint;

    public GameObject player;

    /// <summary>
    /// The EasyButton events are static, so the matching removals in OnDisable and OnDestroy keep a
    /// disabled or destroyed Pad from being called.
    /// </summary>
    public void OnEnable()
    {
        EasyButton.On_ButtonDown += new EasyButton.ButtonDownHandler(this.On_ButtonDown);
        EasyButton.On_ButtonPress += new EasyButton.ButtonPressHandler(this.On_ButtonPress);
        EasyButton.On_ButtonUp += new EasyButton.ButtonUpHandler(this.On_ButtonUp);
    }

    public void OnDisable()
    {
        EasyButton.On_ButtonDown -= new EasyButton.ButtonDownHandler(this.On_ButtonDown);
        EasyButton.On_ButtonPress -= new EasyButton.ButtonPressHandler(this.On_ButtonPress);
        EasyButton.On_ButtonUp -= new EasyButton.ButtonUpHandler(this.On_ButtonUp);
    }

    /// <summary>
    /// Removing handlers that OnDisable already removed leaves the events unchanged.
    /// </summary>
    public void OnDestroy()
    {
        EasyButton.On_ButtonDown -= new EasyButton.ButtonDownHandler(this.On_ButtonDown);
        EasyButton.On_ButtonPress -= new EasyButton.ButtonPressHandler(this.On_ButtonPress);
        EasyButton.On_ButtonUp -= new EasyButton.ButtonUpHandler(this.On_ButtonUp);
        // A level left while paused does not leave the next one paused.
        Time.timeScale = 1f;
    }

    public void On_ButtonDown(string buttonName)
    {
    }

    /// <summary>
    /// Called while a button is held. It sets the matching input and eases the body toward a lean,
    /// -0.5 or 0.5 on x for up and down and -1 or 1 on z for left and right, at rate 6 per second.
    /// </summary>
    public void On_ButtonPress(string buttonName)
    {
        if (buttonName == "haut")
        {
            this.vertical = 1f;
            if (this.body != null)
            {
                float newX = Mathf.Lerp(this.body.transform.localPosition.x, -0.5f, Time.deltaTime * 6f);
                Vector3 localPosition = this.body.transform.localPosition;
                localPosition.x = newX;
                this.body.transform.localPosition = localPosition;
            }
        }
        else if (buttonName == "bas")
        {
            this.vertical = -1f;
            if (this.body != null)
            {
                float newX = Mathf.Lerp(this.body.transform.localPosition.x, 0.5f, Time.deltaTime * 6f);
                Vector3 localPosition = this.body.transform.localPosition;
                localPosition.x = newX;
                this.body.transform.localPosition = localPosition;
            }
        }
        else if (buttonName == "gauche")
        {
            this.horizontal = -1f;
            if (this.body != null)
            {
                float newZ = Mathf.Lerp(this.body.transform.localPosition.z, -1f, Time.deltaTime * 6f);
                Vector3 localPosition = this.body.transform.localPosition;
                localPosition.z = newZ;
                this.body.transform.localPosition = localPosition;
            }
        }
        else if (buttonName == "droite")
        {
            this.horizontal = 1f;
            if (this.body != null)
            {
                float newZ = Mathf.Lerp(this.body.transform.localPosition.z, 1f, Time.deltaTime * 6f);
                Vector3 localPosition = this.body.transform.localPosition;
                localPosition.z = newZ;
                this.body.transform.localPosition = localPosition;
            }
        }
        else if (buttonName == "boost")
        {
            // Boost also drives forward. A new boost starts only on the ground with none running,
            // and lasts fireRate seconds from the press.
            this.vertical = 1f;
            if (!this.inair && !this.boost)
            {
                this.boost = true;
                this.nextFire = Time.time + this.fireRate;
            }
        }
        else if (buttonName == "next")
        {
        }
        else 
        {
            if (buttonName == "back")
            {
            }
        }
    }

    /// <summary>
    /// Releasing a driving button zeroes its axis. "next" reloads the current scene and "back"
    /// loads the Menu scene.
    /// </summary>
    public void On_ButtonUp(string buttonName)
    {
        if (buttonName == "haut")
        {
            this.vertical = 0f;
        }
        else if (buttonName == "bas")
        {
            this.vertical = 0f;
        }
        else if (buttonName == "gauche")
        {
            this.horizontal = 0f;
        }
        else if (buttonName == "droite")
        {
            this.horizontal = 0f;
        }
        else if (buttonName == "boost")
        {
            this.vertical = 0f;
        }
        else if (buttonName == "replay")
        {
        }
        else if (buttonName == "next")
        {
            Application.LoadLevel(Application.loadedLevelName);
        }
        else 
        {
            if (buttonName == "back")
            {
                Application.LoadLevel("Menu");
            }
        }
    }

    public void Main()
    {
    }
}
