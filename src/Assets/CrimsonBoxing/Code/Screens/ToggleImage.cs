/*
 * Swaps an image between two sprites by a boolean.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleImage : MonoBehaviour
{
    [SerializeField]
    Image img;
    [SerializeField]
    Sprite on;
    [SerializeField]
    Sprite off;

    public void Set(bool isOn)
    {
        if (isOn)
        {
            img.sprite = on;
        }
        else
        {
            img.sprite = off;
        }
    }
}
