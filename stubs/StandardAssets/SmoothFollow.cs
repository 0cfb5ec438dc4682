// Replacement for the Standard Assets asset-store package: a camera that follows its target from behind and above.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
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
