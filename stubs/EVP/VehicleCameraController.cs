// Replacement for the Edy's Vehicle Physics asset-store package: the car camera that follows its target.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;

        void LateUpdate()
        {
            if (target)
            {
                transform.position = target.position - target.forward * 10f + Vector3.up * 5f;
                transform.LookAt(target);
            }
        }
    }
}
