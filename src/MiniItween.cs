/*
 * Each static constructor adds a new tween component to the object and records the current value
 * as the start and the given value as the target. Every frame, Update advances the elapsed time,
 * eases the fraction and applies it. At the end the component removes itself and fires both
 * delegates. Several tweens can sit on one object at once, each with its own kind.
 */
using UnityEngine;

// A small tween: moves, scales, rotates or colours an object over game time, then calls its delegates.
public class MiniItween : MonoBehaviour
{
    public enum EasingType { Normal, EaseOutQuart }

    public delegate void DelegateFunc();
    public delegate void DelegateFuncWithObject(GameObject go);

    public event DelegateFunc myDelegateFunc;
    public event DelegateFuncWithObject myDelegateFuncWithObject;

    private enum Kind { Move, Scale, Rotate, Color }

    private Kind kind;
    private EasingType easing;
    private float duration;
    private float elapsed;
    private bool bWorld;
    private Vector3 fromV3, toV3;
    private Quaternion fromQ, toQ;
    private Color fromC, toC;

    /// <summary>
    /// This is the shared setup; each caller then fills the start and target values for its kind.
    /// </summary>
    private static MiniItween Create(GameObject go, Kind kind, float time, EasingType easing)
    {
        MiniItween it = go.AddComponent<MiniItween>();
        it.kind = kind;
        it.duration = time;
        it.easing = easing;
        return it;
    }

    public static MiniItween MoveTo(GameObject go, Vector3 localPos, float time, EasingType easing)
    {
        MiniItween it = Create(go, Kind.Move, time, easing);
        it.fromV3 = go.transform.localPosition;
        it.toV3 = localPos;
        return it;
    }

    public static MiniItween ScaleTo(GameObject go, Vector3 scale, float time, EasingType easing)
    {
        MiniItween it = Create(go, Kind.Scale, time, easing);
        it.fromV3 = go.transform.localScale;
        it.toV3 = scale;
        return it;
    }

    public static MiniItween RotateTo(GameObject go, Quaternion rotation, float time, EasingType easing, bool bWorld)
    {
        MiniItween it = Create(go, Kind.Rotate, time, easing);
        it.bWorld = bWorld;
        // The start rotation is read in the same space the tween writes to, world or local.
        it.fromQ = bWorld ? go.transform.rotation : go.transform.localRotation;
        it.toQ = rotation;
        return it;
    }

    public static MiniItween ColorTo(GameObject go, Vector4 color, float time)
    {
        MiniItween it = Create(go, Kind.Color, time, EasingType.Normal);
        // The colour starts from the object's own sprite, or from white when it has none, yet
        // Apply paints every sprite and label beneath the object.
        SXSprite sp = go.GetComponent<SXSprite>();
        it.fromC = sp != null ? sp.color : Color.white;
        it.toC = new Color(color.x, color.y, color.z, color.w);
        // A zero or negative time sets the final colour at once; the component then stays until
        // its first Update removes it and fires the delegates.
        if (time <= 0f)
        {
            it.Apply(1f);
        }
        return it;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // Zero duration finishes on the first frame; otherwise the fraction is clamped to 0..1.
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        // EaseOutQuart maps t to 1-(1-t)^4, so at t = 0.5 the tween is at 1 - 0.0625 = 0.9375 and
        // most of the change happens early. The last frame always applies exactly 1.
        Apply(t >= 1f ? 1f : easing == EasingType.EaseOutQuart ? 1f - Mathf.Pow(1f - t, 4f) : t);
        if (t >= 1f)
        {
            // Destroy is deferred to the end of the frame, so the delegates below still run and
            // gameObject is still valid for the object delegate.
            Destroy(this);
            if (myDelegateFunc != null)
            {
                myDelegateFunc();
            }
            if (myDelegateFuncWithObject != null)
            {
                myDelegateFuncWithObject(gameObject);
            }
        }
    }

    private void Apply(float f)
    {
        // Copying the targets into the start values makes each kind's lerp land on its target.
        if (f >= 1f)
        {
            fromV3 = toV3;
            fromQ = toQ;
            fromC = toC;
        }
        switch (kind)
        {
            case Kind.Move:
                transform.localPosition = Vector3.Lerp(fromV3, toV3, f);
                break;
            case Kind.Scale:
                transform.localScale = Vector3.Lerp(fromV3, toV3, f);
                break;
            case Kind.Rotate:
                Quaternion q = Quaternion.Slerp(fromQ, toQ, f);
                // bWorld sends the result to the world or the local rotation, matching where the
                // start was read.
                if (bWorld) transform.rotation = q; else transform.localRotation = q;
                break;
            case Kind.Color:
                Color c = Color.Lerp(fromC, toC, f);
                // Inactive children are included, so hidden sprites and labels take the colour
                // too.
                foreach (SXSprite sp in GetComponentsInChildren<SXSprite>(true))
                {
                    sp.color = c;
                }
                foreach (MDSQYText lab in GetComponentsInChildren<MDSQYText>(true))
                {
                    lab.textColor = c;
                }
                break;
        }
    }
}
