/*
 * Drives the settings panel: music, sound and microphone-mode toggles mirror DeviceData and are
 * rewritten after every change. Microphone capture runs only while the panel is shown and
 * microphone mode is on. A permission callback, subscribed only while the panel is enabled, turns
 * microphone mode off if permission is refused. Every frame the sensitivity indicator turns red
 * when the input is loud enough to blow, green when it is not, and grey when microphone mode is
 * off.
 */
using static SelbeDor.Onboarding.Milestones;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopUp : MonoBehaviour
{
    #region fields

    [SerializeField]
    private ToggleImage toggleMusic;
    [SerializeField]
    private ToggleImage toggleSound;
    [SerializeField]
    private ToggleImage toggleMicrophone;
    [SerializeField]
    private GameObject restore;
    [SerializeField]
    private GameObject privacy;
    [SerializeField]
    private Image sensitivityIndicator;

    #endregion

    #region Unity Methods
    private void OnEnable()
    {
        // The subscription lasts only while the panel is active, so a permission result arriving
        // while it is hidden is not handled here.
        MicrophoneInput.OnMicrophonePermissionCallback += OnMicrophonePermissionCallback;
    }

    private void OnDisable()
    {
        MicrophoneInput.OnMicrophonePermissionCallback -= OnMicrophonePermissionCallback;
    }

    private void Awake()
    {
        // Exactly one of these two buttons is visible: restore purchases off Android, privacy
        // policy on Android.
        restore.SetActive(!PlatformRecognition.IsAndroidDevice);
        privacy.SetActive(PlatformRecognition.IsAndroidDevice);
    }

    private void Update()
    {
        UpdateSensitivityIndicator();
    }
    #endregion

    #region Public Methods

    public void Show()
    {
        gameObject.SetActive(true);
        UpdateAudioVisuals();
        // Capture starts only if microphone mode was already on. Turning it on later is handled in
        // OnButtonToggleMicrophone.
        if (DeviceData.IsMicrophoneMode)
        {
            MicrophoneInput.Instance.StartWorking();
        }
    }

    public void Hide()
    {
        // Deactivating first also runs OnDisable, which removes the permission handler before
        // capture stops.
        gameObject.SetActive(false);
        if (DeviceData.IsMicrophoneMode)
        {
            MicrophoneInput.Instance.StopWorking();
        }
    }

    private void UpdateAudioVisuals()
    {
        bool isMusicOn = DeviceData.Music;
        bool isSoundsOn = DeviceData.SFX;
        bool isMicrophoneModeOn = DeviceData.IsMicrophoneMode;
        toggleMusic.Set(isMusicOn);
        toggleSound.Set(isSoundsOn);
        toggleMicrophone.Set(isMicrophoneModeOn);
    }

    #endregion

    #region UI Callbacks
    public void OnButtonClose()
    {
        Hide();
    }

    public void OnButtonRestorePurchases()
    {
        Debug.Log("OnButtonRestorePurchases");
        InAppManager.Instance.RestorePurchases();
    }

    public void OnButtonPrivacyPolicy()
    {
        Debug.Log("OnButtonPrivacyPolicy");
        Application.OpenURL("http://www.telrenex.example/policy/privacy.html");
    }

    public void OnButtonToggleMusic()
    {
        DeviceData.Music = !DeviceData.Music;
        UpdateAudioVisuals();
    }

    public void OnButtonToggleSounds()
    {
        DeviceData.SFX = !DeviceData.SFX;
        UpdateAudioVisuals();
    }

    public void OnButtonToggleMicrophone()
    {
        // The toggle flips before capture starts. If permission is then refused,
        // OnMicrophonePermissionCallback sets the mode back off and refreshes the toggles.
        DeviceData.IsMicrophoneMode = !DeviceData.IsMicrophoneMode;
        UpdateAudioVisuals();
        if (DeviceData.IsMicrophoneMode)
        {
            MicrophoneInput.Instance.StartWorking();
            MicrophoneModeEnabled.LogEvent();
        }
        else
        {
            MicrophoneInput.Instance.StopWorking();
        }
    }

    /// <summary>
    /// A refusal clears microphone mode. The toggles are refreshed whether permission was granted
    /// or not.
    /// </summary>
    private void OnMicrophonePermissionCallback(bool isGranted)
    {
        if (!isGranted && DeviceData.IsMicrophoneMode)
        {
            DeviceData.IsMicrophoneMode = false;
        }
        UpdateAudioVisuals();
    }

    #endregion

    private void UpdateSensitivityIndicator()
    {
        if (DeviceData.IsMicrophoneMode)
        {
            if (MicrophoneInput.Instance.IsLoudEnoughToBlow())
            {
                sensitivityIndicator.color = Color.red;
            }
            else
            {
                sensitivityIndicator.color = Color.green;
            }
        }
        else
        {
            sensitivityIndicator.color = Color.grey;
        }
    }
}
