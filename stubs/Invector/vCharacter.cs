// Replacement for the Invector Third Person Controller asset-store package: the character's health.
using UnityEngine;

namespace Invector
{
    public class vCharacter : MonoBehaviour
    {
        public float maxHealth = 100f;
        public float currentHealth;
    }
}
