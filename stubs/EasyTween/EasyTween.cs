// Replacement for the EasyTween asset-store package: opens and closes a UI panel.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public RectTransform rectTransform; // the panel; its own object when not set
    public float animationDuration = 1f;
    public bool unscaledTime;

    float closeAt = -1f; // when the pending close hides the panel; -1 when none

    // Opens a hidden panel at once; closes a shown one when the duration has passed.
    public void OpenCloseObjectAnimation()
    {
        if (closeAt >= 0f || !Panel().activeSelf)
        {
            closeAt = -1f; // a call during a pending close reopens it
            Panel().SetActive(true);
        }
        else
        {
            closeAt = Now() + animationDuration;
        }
    }

    // Shown and not closing.
    public bool IsObjectOpened()
    {
        return Panel().activeSelf && closeAt < 0f;
    }

    public void SetAnimatioDuration(float duration)
    {
        animationDuration = duration;
    }

    public void SetUnscaledTimeAnimation(bool unscaled)
    {
        unscaledTime = unscaled;
    }

    void Update()
    {
        if (closeAt >= 0f && Now() >= closeAt)
        {
            closeAt = -1f;
            Panel().SetActive(false);
        }
    }

    GameObject Panel()
    {
        return rectTransform ? rectTransform.gameObject : gameObject;
    }

    float Now()
    {
        return unscaledTime ? Time.unscaledTime : Time.time;
    }
}
