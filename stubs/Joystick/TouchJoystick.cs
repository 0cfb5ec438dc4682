// Stand-in for the touch joystick asset-store package: the on-screen joystick and its sticks, a device input not rebuilt.
using System;
using UnityEngine;

public class TouchJoystick : MonoBehaviour
{
    public TouchStick[] sticks = { new TouchStick() };
}

[Serializable]
public class TouchStick
{
    public bool overrideColors;
}
