using UnityEngine;

/// <summary>
/// A main menu item; MainMenuController invokes PlayAnim after delay to play the item's tween in or out.
/// </summary>
public class PlayUIAnim : MonoBehaviour
{
    public float delay;

    public void PlayAnim()
    {
        GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
}
