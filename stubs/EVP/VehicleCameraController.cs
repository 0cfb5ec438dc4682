// Replacement for the Edy's Vehicle Physics asset-store package: the car camera that follows its target.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
        public float distance = 10f;
        public float height = 5f;

        void LateUpdate()
        {
            if (target)
            {
                transform.position = target.position - target.forward * distance + Vector3.up * height;
                transform.LookAt(target);
            }
        }
    }
}
