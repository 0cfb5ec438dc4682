// Replacement for the Standard Assets asset-store package: the AI that walks a character to its target.
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;

        void Update()
        {
            if (target)
            {
                GetComponent<NavMeshAgent>().destination = target.position;
            }
        }
    }
}
