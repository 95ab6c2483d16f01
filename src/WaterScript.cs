/*
 * Applies water forces each physics step to rigidbodies inside the trigger. It adds drag that is
 * weaker along the flow, a push along the flow, and, for vehicles, lift that depends on density.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class WaterScript : MonoBehaviour
{
    public Vector3 flow;

    public bool ignoreWheelColliders;

    public void OnTriggerStay(Collider trig)
    {
        // All forces are tripled when wheel colliders are ignored.
        this.forceFactor = !this.ignoreWheelColliders ? 1f : 3f;
        if (trig.attachedRigidbody)
        {
            // With ignoreWheelColliders set, WheelColliders and colliders carrying WheelEnhance
            // are left alone.
            if (!this.ignoreWheelColliders || ((this.ignoreWheelColliders && trig.GetType() != typeof(WheelCollider)) && !((WheelEnhance)trig.GetComponent(typeof(WheelEnhance))))) 
            {
                // The drag coefficient is 0.1 times (1 - dot): 0 when moving with the flow, 0.1
                // across it and 0.2 against it.
                trig.attachedRigidbody.AddForceAtPosition((-trig.attachedRigidbody.GetPointVelocity(trig.bounds.center) * (0.1f - 0.1f * Vector3.Dot(this.flow.normalized, trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).normalized))) * this.forceFactor, trig.bounds.center, ForceMode.Acceleration);
                // The push applies while the body is slower than the flow or more than about 26
                // degrees off its direction, which is a dot below 0.9.
                if (trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).sqrMagnitude < this.flow.sqrMagnitude || !(Vector3.Dot(this.flow.normalized, trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).normalized) >= 0.9f))
                {
                    trig.attachedRigidbody.AddForceAtPosition((this.flow * 100f) * this.forceFactor, trig.bounds.center);
                }
                if ((VehicleParent)trig.attachedRigidbody.GetComponent(typeof(VehicleParent)) && !(this.flow.y < 0f))
                {
                    // Lift is 0.2 g times clamp(2 - density, 0, 2). Density 1 gives 0.2 g, 2 or
                    // more gives none, and 0 gives 0.4 g. Lift is skipped when the flow points
                    // downward.
                    trig.attachedRigidbody.AddForceAtPosition(((-Physics.gravity * 0.2f) * Mathf.Clamp(2f - ((VehicleParent)trig.attachedRigidbody.GetComponent(typeof(VehicleParent))).density, 0f, 2f)) * this.forceFactor, trig.bounds.center, ForceMode.Acceleration);
                }
            }
        }
    }

    private float forceFactor;

    public void Main()
    {
    }

    public WaterScript()
    {
        this.forceFactor = 1f;
    }
}
