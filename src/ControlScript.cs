using UnityEngine;
using System;

[Serializable]
public class ControlScript : MonoBehaviour
{
    // Names of the handbrake button and the brake axis that the wheels ask Input for.
    public static string ebrakeButtonStatic = "Ebrake";

    public static string brakeAxisStatic = "Brake";
}
