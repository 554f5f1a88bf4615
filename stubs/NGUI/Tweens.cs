// Stand-in for NGUI's tweens (NGUI): while enabled, TweenRotation and TweenScale move their transform from `from` to `to` over `duration`, then stop.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    private float elapsed;

    /// <summary>Back to the start: the transform takes the `from` value.</summary>
    public void ResetToBeginning()
    {
        elapsed = 0f;
        OnUpdate(0f);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float factor = duration > 0f && elapsed < duration ? elapsed / duration : 1f;
        OnUpdate(factor);
        if (factor >= 1f)
        {
            enabled = false;
        }
    }

    protected abstract void OnUpdate(float factor);

    protected static Vector3 Lerp(Vector3 from, Vector3 to, float factor)
    {
        return from * (1f - factor) + to * factor;
    }
}

/// <summary>
/// The HUD holds one but never plays it, so it has nothing to move.
/// </summary>
public class TweenPosition : UITweener
{
    protected override void OnUpdate(float factor)
    {
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(Lerp(from, to, factor));
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Lerp(from, to, factor);
    }
}
