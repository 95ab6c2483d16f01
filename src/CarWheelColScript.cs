using UnityEngine;
using System;

[Serializable]
public class CarWheelColScript : MonoBehaviour
{
    public float grip;

    public float wideFric;

    public float camber;

    // Wheels the handbrake acts on.
    public bool ebrake;

    public void Start()
    {
        // WheelEnhance.car is not serialized: the wheel hands its capsule the vehicle, its root.
        WheelEnhance enhance = this.GetComponentInChildren<WheelEnhance>();
        if (enhance != null)
        {
            enhance.car = base.transform.root;
        }
    }
}
