// Replacement for the Standard Assets asset-store package: the third-person character the AI drives.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
    }
}
