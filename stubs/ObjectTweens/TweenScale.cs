// Replacement for the object tweens asset-store package: scales an object's local scale from `from` to `to`.
using UnityEngine;

public class TweenScale : Tweener
{
    protected override void Apply(Vector3 value)
    {
        transform.localScale = value;
    }
}
