// Replacement for the Invector Third Person Controller asset-store package: the HUD's health display.
using UnityEngine;
using UnityEngine.UI;

public class vHUDController : MonoBehaviour
{
    public Text healthText;

    public void GetHealth(float value)
    {
        if (healthText)
        {
            healthText.text = value.ToString();
        }
    }
}
