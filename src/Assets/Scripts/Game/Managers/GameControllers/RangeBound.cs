/*
 * Wraps a ring sprite whose size is stored in the "_Size" float of a private copy of the template
 * material, multiplied by a per-object scaler.
 */
using UnityEngine;

public class RangeBound : MonoBehaviour
{
    [SerializeField] SpriteRenderer sprite = null;
    [SerializeField] Material templateMaterial = null;
    Material targetMaterial;
    [SerializeField] private float scaler = 1f;

    public void Init()
    {
        // Init must run before Size is used, because targetMaterial is null until then; the copy
        // keeps size changes off the shared template.
        targetMaterial = new Material(templateMaterial);
        sprite.sharedMaterial = targetMaterial;
    }

    public Vector3 Size
    {
        get
        {
            return targetMaterial.GetFloat("_Size") / scaler * Vector3.one;
        }

        set
        {
            // Only the x component is stored; for example, scaler 2 and x 0.3 store 0.6, which
            // reads back as (0.3,0.3,0.3).
            targetMaterial.SetFloat("_Size", value.x * scaler);
        }
    }
}
