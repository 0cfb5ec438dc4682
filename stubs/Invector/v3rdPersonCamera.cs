// Replacement for the Invector Third Person Controller asset-store package: the player's follow camera.
using UnityEngine;

public class v3rdPersonCamera : MonoBehaviour
{
}
