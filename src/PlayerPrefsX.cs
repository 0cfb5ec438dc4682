using UnityEngine;

public class PlayerPrefsX : MonoBehaviour
{
    /// <summary>
    /// sets the value of the preference identified by the given key.
    /// </summary>
    public static void SetBool(string name, bool booleanValue)
    {
        // Stored as the int 1 or 0.
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    /// <summary>
    /// Returns the value corresponding to key in the preference file if it exists.
    /// </summary>
    public static bool GetBool(string name)
    {
        // A missing key or any stored value other than 1 reads as false.
        return PlayerPrefs.GetInt(name) == 1;
    }

    /// <summary>
    /// Returns the value corresponding to key in the preference file if it exists.
    /// </summary>
    public static bool GetBool(string name, bool defaultValue)
    {
        // Checked first so that an absent key returns defaultValue rather than false.
        if (PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }

        return defaultValue;
    }
}
