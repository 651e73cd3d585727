/*
 * Plays the configured sound type through the shared sound manager whenever the Button on the same
 * object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonClickSound : MonoBehaviour
{
    private Button btn;

    [SerializeField]
    private SoundType soundType = SoundType.ButtonClick;

    void Awake()
    {
        btn = GetComponent<Button>();

        btn.onClick.AddListener(() =>
        {
            ClickSound();
        });
    }

    protected virtual void ClickSound()
    {
        Singleton<SoundManager>.Instance.PlaySound(soundType);
    }
}
