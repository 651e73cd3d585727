/*
 * Loads the stored microphone sensitivity into the slider on enable. Slider changes are saved to
 * DeviceData and pushed to MicrophoneInput. The disable button turns microphone mode off, stops
 * the input and hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MicrophoneSensitivityChanger : MonoBehaviour
{
    [SerializeField]
    Slider slider;

    void OnEnable()
    {
        slider.value = DeviceData.MicrophoneSensitivity;
    }

    public void OnSensitivityChanged(float value)
    {
        DeviceData.MicrophoneSensitivity = value;
        // MicrophoneInput multiplies the value by 1.5 on iOS tablets, while DeviceData keeps the
        // unscaled slider value.
        MicrophoneInput.Instance.SetSensitivity(value);
    }

    public void OnButtonDisableMicrophoneInput()
    {
        DeviceData.IsMicrophoneMode = false;
        MicrophoneInput.Instance.StopWorking();
        gameObject.SetActive(false);
    }
}
