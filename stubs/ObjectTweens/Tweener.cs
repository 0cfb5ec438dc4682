// Replacement for the object tweens asset-store package: what its tweens share, a value carried from `from` to `to` over `duration`.
using UnityEngine;

public abstract class Tweener : MonoBehaviour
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
        Apply(Vector3.Lerp(from, to, t));
        if (t >= 1f)
        {
            enabled = false;
        }
    }

    protected abstract void Apply(Vector3 value);
}
