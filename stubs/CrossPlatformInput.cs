// Stands in for the cross-platform input package: axes and buttons read from the engine's Input.
using UnityEngine;

public static class CrossPlatformInput
{
    public static float GetAxis(string name) => Input.GetAxis(name);
    public static bool GetButton(string name) => Input.GetButton(name);
}
