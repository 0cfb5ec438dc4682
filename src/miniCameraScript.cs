using UnityEngine;

/// <summary>
/// The minimap camera: keeps over its target (x and z), at its own height.
/// </summary>
public class miniCameraScript : MonoBehaviour
{
    public Transform MiniMapTarget;

    void LateUpdate()
    {
        transform.position = new Vector3(MiniMapTarget.position.x, transform.position.y, MiniMapTarget.position.z);
    }
}
