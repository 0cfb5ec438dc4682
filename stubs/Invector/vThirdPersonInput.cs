// Replacement for the Invector Third Person Controller asset-store package: the player's input, paused and resumed.
using UnityEngine;

public class vThirdPersonInput : MonoBehaviour
{
    public bool lockInput;

    // 0 pauses the input, 1 resumes it.
    public void PauseGame(int val)
    {
        lockInput = val == 0;
    }
}
