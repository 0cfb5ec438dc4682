// Replacement for the Invector Third Person Controller asset-store package: the HUD's health display.
using UnityEngine;
using UnityEngine.UI;

public class vHUDController : MonoBehaviour
{
    public Text healthText;
    public float health;

    public void GetHealth(float value)
    {
        health = value;
        if (healthText)
        {
            healthText.text = value.ToString();
        }
    }
}
