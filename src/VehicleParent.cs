using UnityEngine;
using System;

[Serializable]
public class VehicleParent : MonoBehaviour
{
    // Set while the vehicle crashes; Pad ends the run on it.
    public bool crashing;

    // Water lifts a vehicle less the denser it is, and not at all from 2 on.
    public float density;

    // With the automatic gearbox off, the brake axis brakes the wheel capsules.
    public bool autoShift;
}
