/*
 * Keeps a wheel's capsule collider in step with its parent wheel. It turns the collider to the
 * parent WheelCollider's steer angle and the CarWheelColScript camber, and sets a physics
 * material's friction from grip and brake input. Main creates that material and assigns it, Start
 * resets its sideways friction, and FixedUpdate rewrites the forward friction each physics step.
 * Main must run before the other two, because mat does not exist until then.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class WheelEnhance : MonoBehaviour
{
    /// <summary>
    /// Vehicle root read in FixedUpdate when the e-brake branch is not taken, so it must be
    /// assigned before then.
    /// </summary>
    [NonSerialized]
    public Transform car;

    /// <summary>
    /// Recomputes sideways friction from the parent CarWheelColScript as half of grip times
    /// wideFric.
    /// </summary>
    public void Start()
    {
        this.mat.dynamicFriction2 = ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).grip * ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).wideFric * 0.5f;
        this.mat.staticFriction2 = ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).grip * ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).wideFric * 0.5f;
    }

    /// <summary>
    /// Not serialized and created only in Main, so it stays null until Main runs.
    /// </summary>
    [NonSerialized]
    public PhysicMaterial mat;

    [NonSerialized]
    public float poppedRadius;

    [NonSerialized]
    public float poppedHeight;

    /// <summary>
    /// Matches the wheel's local yaw to the steer angle and its roll to camber, then sets forward
    /// friction from the brake state.
    /// </summary>
    public void FixedUpdate()
    {
        float steerAngle = ((WheelCollider)base.transform.parent.GetComponent(typeof(WheelCollider))).steerAngle;
        Vector3 localEulerAngles = base.transform.localEulerAngles;
        localEulerAngles.y = steerAngle;
        base.transform.localEulerAngles = localEulerAngles;
        float camber = ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).camber;
        Vector3 cambered = base.transform.localEulerAngles;
        cambered.z = camber;
        base.transform.localEulerAngles = cambered;
        // E-brake wheels with the button held get half of grip times wideFric: grip 2 and wideFric
        // 1 give 1.
        if (((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).ebrake && Input.GetButton(ControlScript.ebrakeButtonStatic))
        {
            this.mat.dynamicFriction = ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).grip * ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).wideFric * 0.5f;
            this.mat.staticFriction = ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).grip * ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).wideFric * 0.5f;
            this.mat.frictionCombine = PhysicMaterialCombine.Average;
        }
        else if (!((VehicleParent)this.car.GetComponent(typeof(VehicleParent))).autoShift && !(Input.GetAxis(ControlScript.brakeAxisStatic) <= 0f))
        {
            // Without auto shifting, a positive brake axis gives 0.3 of grip times wideFric,
            // scaled by the axis: grip 2, wideFric 1 and axis 0.5 give 0.3.
            this.mat.dynamicFriction = (((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).grip * ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).wideFric * 0.3f) * Input.GetAxis(ControlScript.brakeAxisStatic);
            this.mat.staticFriction = (((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).grip * ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).wideFric * 0.3f) * Input.GetAxis(ControlScript.brakeAxisStatic);
            this.mat.frictionCombine = PhysicMaterialCombine.Average;
        }
        else 
        {
            // Otherwise friction is 0 with Minimum combine, so the contact has no forward friction
            // whatever the other surface's value.
            this.mat.dynamicFriction = 0f;
            this.mat.staticFriction = 0f;
            this.mat.frictionCombine = PhysicMaterialCombine.Minimum;
        }
    }

    /// <summary>
    /// Builds the material with bounce 0.5 and secondary friction along local right set to half of
    /// grip times wideFric, then assigns it to the CapsuleCollider.
    /// </summary>
    public void Main()
    {
        this.mat = new PhysicMaterial();
        this.mat.frictionDirection2 = Vector3.right;
        this.mat.dynamicFriction2 = ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).grip * ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).wideFric * 0.5f;
        this.mat.staticFriction2 = ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).grip * ((CarWheelColScript)base.transform.parent.GetComponent(typeof(CarWheelColScript))).wideFric * 0.5f;
        this.mat.bounciness = 0.5f;
        this.mat.bounceCombine = PhysicMaterialCombine.Average;
        ((CapsuleCollider)this.GetComponent(typeof(CapsuleCollider))).material = this.mat;
    }
}
