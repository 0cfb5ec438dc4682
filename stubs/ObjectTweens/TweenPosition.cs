// Replacement for the object tweens asset-store package: moves an object's local position from `from` to `to`.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    public bool ignoreTimeScale;

    float startTime;
    float startUnscaledTime;

    void OnEnable()
    {
        startTime = Time.time;
        startUnscaledTime = Time.unscaledTime;
    }

    void Update()
    {
        float elapsed = ignoreTimeScale ? Time.unscaledTime - startUnscaledTime : Time.time - startTime;
        float t = Mathf.Clamp01(elapsed / duration);
        transform.localPosition = Vector3.Lerp(from, to, t);
        if (t >= 1f)
        {
            enabled = false;
        }
    }
}
