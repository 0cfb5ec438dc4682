// Replacement for the Standard Assets asset-store package: a camera that follows its target from behind and above.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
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
