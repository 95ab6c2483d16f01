/*
 * Checks the car scripts against the engine in this program. Each test builds a scene through
 * Level and runs one or more frames with Level.Play. It then reads velocities, friction values or
 * positions. Soak measures what one OnTriggerStay call adds to a part's rigidbody and turns that
 * change into an acceleration.
 */
using UnityEngine;
using Xunit;

public class CarTests
{
    /// <summary>
    /// These are set by Scene and read by Soak and the assertions. Being static, they carry over
    /// from test to test, so each test rebuilds its scene first.
    /// </summary>
    static WaterScript water;

    static Collider hull;

    static Collider wheel;

    static Collider capsule;

    // A car of mass 1 with a wheel and its capsule, beside water flowing along x at 1.
    static VehicleParent Scene(float density)
    {
        Level.Clear("road");
        VehicleParent car = Level.Car(density);
        hull = car.gameObject.GetComponent<CapsuleCollider>();
        GameObject wheelObject = new GameObject("wheel");
        wheelObject.transform.parent = car.transform;
        wheel = wheelObject.AddComponent<WheelCollider>();
        CarWheelColScript wheelScript = wheelObject.AddComponent<CarWheelColScript>();
        wheelScript.grip = 1f;
        wheelScript.wideFric = 2f;
        wheelScript.camber = 5f;
        wheelScript.ebrake = true;
        GameObject capsuleObject = new GameObject("capsule");
        capsuleObject.transform.parent = wheelObject.transform;
        capsule = capsuleObject.AddComponent<CapsuleCollider>();
        capsuleObject.AddComponent<WheelEnhance>();
        water = new GameObject("water").AddComponent<WaterScript>();
        water.flow = Vector3.right;
        // One frame runs every Start, so CarWheelColScript has handed the capsule its car before
        // any test reads it.
        Level.Play(Level.F);
        return car;
    }

    // The acceleration one frame in the water gives a part moving at the given velocity.
    static Vector3 Soak(Collider part, Vector3 velocity)
    {
        part.attachedRigidbody.velocity = velocity;
        water.OnTriggerStay(part);
        // The velocity change is divided by the frame length: a change of 100 × Level.F reads as
        // 100.
        return (part.attachedRigidbody.velocity - velocity) * (1f / Level.F);
    }

    [Fact]
    public void Water_DragsPushesAndLifts_AndIgnoringWheelsTriplesTheRest()
    {
        Scene(1f);
        // The car is at rest in a flow of 1 along x. The push comes out near 100 along x and the
        // lift near 1.96 up. The ±0.1 ranges absorb float error.
        Vector3 push = Soak(hull, Vector3.zero);
        Assert.InRange(push.x, 99.9f, 100.1f);
        Assert.InRange(push.y, 1.95f, 1.97f);
        Vector3 against = Soak(hull, new Vector3(-2f, 0f, 0f));
        // Moving at -2, against the flow, adds only about 0.4 to the push.
        Assert.InRange(against.x - push.x, 0.39f, 0.41f);
        // With wheel colliders ignored, the hull's push triples to about 300, and the wheel and
        // its capsule get nothing.
        water.ignoreWheelColliders = true;
        Assert.InRange(Soak(hull, Vector3.zero).x, 299.9f, 300.1f);
        Assert.Equal(Vector3.zero, Soak(wheel, Vector3.zero));
        Assert.Equal(Vector3.zero, Soak(capsule, Vector3.zero));
    }

    [Fact]
    public void Water_NoLiftForAFlowDownOrADenseCar_NoPushWhenFasterThanTheFlow()
    {
        Scene(2f);
        // At density 2 the wheel gets no lift. At velocity 2 the hull is faster than the flow of 1
        // and gets no push.
        Assert.Equal(0f, Soak(wheel, Vector3.zero).y);
        Assert.Equal(0f, Soak(hull, new Vector3(2f, 0f, 0f)).x);
        Scene(1f);
        water.flow = new Vector3(0f, -1f, 0f);
        // A flow straight down gives about -100 in y. The 1.96 lift seen above would push this out
        // of range, so no lift is added.
        Assert.InRange(Soak(hull, Vector3.zero).y, -100.1f, -99.9f);
    }

    [Fact]
    public void WheelCapsule_TurnsWithTheWheel_AndItsForwardFrictionFollowsTheBrakes()
    {
        Scene(1f);
        PhysicMaterial mat = ((CapsuleCollider)capsule).material;
        // Before any brake, the capsule's second friction already holds 1.
        Assert.Equal(1f, mat.dynamicFriction2);
        ((WheelCollider)wheel).steerAngle = 15f;
        Input.buttonsHeld.Add(ControlScript.ebrakeButtonStatic);
        Level.Play(Level.F);
        // Steer angle 15 shows as the capsule's yaw and camber 5 as its z angle. Assert.Equal goes
        // through Vector3's tolerant equality.
        Assert.Equal(new Vector3(0f, 15f, 5f), capsule.transform.localEulerAngles);
        Assert.Equal(1f, mat.dynamicFriction);
        Assert.Equal(PhysicMaterialCombine.Average, mat.frictionCombine);
        Input.buttonsHeld.Clear();
        Input.axes[ControlScript.brakeAxisStatic] = 0.5f;
        Level.Play(Level.F);
        // This is compared to 5 decimal places because 0.3 is not exact as a float.
        Assert.Equal(0.3f, mat.staticFriction, 5);
        // Input state is static, so each held button or axis is cleared before the frames that
        // should not see it.
        Input.axes.Clear();
        Level.Play(Level.F);
        Assert.Equal(0f, mat.dynamicFriction);
        Assert.Equal(PhysicMaterialCombine.Minimum, mat.frictionCombine);
    }

    [Fact]
    public void WheelCapsule_TheBrakeAxisCountsOnlyWithAutoShiftOff()
    {
        VehicleParent car = Scene(1f);
        car.autoShift = true;
        Input.axes[ControlScript.brakeAxisStatic] = 0.5f;
        Level.Play(Level.F);
        // With autoShift on, the brake axis at 0.5 leaves forward friction at 0, as if no brake
        // were applied.
        Assert.Equal(0f, ((CapsuleCollider)capsule).material.dynamicFriction);
    }

    [Fact]
    public void HudCorners_SitAtTheBottomCornersBeforeTheCamera()
    {
        Level.Clear("road");
        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        Camera camera = cameraObject.AddComponent<Camera>();
        bord[] corners = { new GameObject("left").AddComponent<bord>(), new GameObject("right").AddComponent<bord>(), new GameObject("other").AddComponent<bord>() };
        corners[0].type = 1;
        corners[1].type = 2;
        corners[2].type = 3;
        Level.Play(Level.F);
        // The corners sit at depth 8 before the camera: the bottom-left pixel for type 1 and the
        // bottom-right for type 2. Type 3 is left at the origin.
        Assert.Equal(camera.ScreenToWorldPoint(new Vector3(0f, 0f, 8f)), corners[0].transform.position);
        Assert.Equal(camera.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 8f)), corners[1].transform.position);
        Assert.Equal(Vector3.zero, corners[2].transform.position);
    }

    [Fact]
    public void DontDestroy_KeepsItsObjectThroughALevelLoad()
    {
        Level.Clear("road");
        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<dontdestroy>();
        GameObject other = new GameObject("other");
        Application.LoadLevel("Menu");
        // Both asserts go through Object's bool conversion. The kept manager stays live, while the
        // other object was destroyed by the load.
        Assert.True(manager);
        Assert.False(other);
    }
}
