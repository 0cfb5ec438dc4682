// Replacement for the object tweens asset-store package: moves an object's local position from `from` to `to`.
using UnityEngine;

public class TweenPosition : Tweener
{
    protected override void Apply(Vector3 value)
    {
        transform.localPosition = value;
    }
}
