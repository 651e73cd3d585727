/*
 * Draws the perfect range as a ring. The outer edge is the renderer's transform scale, and the
 * inner edge is the "_SizeInner" ratio on a material copy made in Init.
 */
using UnityEngine;

public class RangeSprite : MonoBehaviour
{
    const float SPRITE_SCALER = 15000f;

    [SerializeField] SpriteRenderer renderer = null;
    [SerializeField] Material thresholdMaterial = null;
    float baseAlpha = 1f;
    /// <summary>
    /// Reports the alpha the renderer had at Awake, before any SetAlpha call.
    /// </summary>
    public float BaseAlpha { get { return baseAlpha; } }

    private void Awake()
    {
        baseAlpha = renderer.color.a;
    }

    public float UpperBound
    {
        get
        {
            return renderer.transform.localScale.x / SPRITE_SCALER;
        }

        set
        {
            // Scale is the value times 15000, so 0.02 becomes 300, and the getter divides it back.
            renderer.transform.localScale = Vector3.one * value * SPRITE_SCALER;
        }
    }

    public void Init()
    {
        renderer.material = new Material(thresholdMaterial);
    }

    public void SetLowerBound(float upperBound, float lowerBound)
    {
        float difference = upperBound - lowerBound;
        // The inner size is the lower bound as a fraction of the upper; for example, upper 0.2 and
        // lower 0.15 give 1 - 0.05/0.2 = 0.75.
        renderer.material.SetFloat("_SizeInner", 1f - (difference / upperBound));
    }

    public float GetLowerBound(float upperBound)
    {
        // Reverses SetLowerBound: 0.75 times an upper of 0.2 gives back 0.15.
        return renderer.material.GetFloat("_SizeInner") * upperBound;
    }

    public void Enable()
    {
        renderer.enabled = true;
    }

    public void Disable()
    {
        renderer.enabled = false;
    }

    public void SetAlpha(float alpha)
    {
        Color c = renderer.color;
        c.a = alpha;
        renderer.color = c;
    }
}
