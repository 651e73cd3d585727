using System;
using System.Collections;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(AudioSource))]
public class MicrophoneInput : MonoBehaviour
{
    public static MicrophoneInput Instance;

    public static Action OnMicrophoneInputStarted = () => { };
    public static Action OnMicrophoneInputEnded = () => { };
    public static Action<bool> OnMicrophonePermissionCallback = _ => { };

    AudioSource audioSource;

    int samples = 256;
    float sensitivity = 50;
    float blowDurationThreshold = 0.2f;
    float loudnessThreshold = 1f;

    bool isWorking;

    float loudness;

    float blowDuration;

    bool isBlowing;
    bool wasBlowing;

    float debugBlowDuration;

    void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        SetSensitivity(DeviceData.MicrophoneSensitivity);
    }

    void OnEnable()
    {
        PermissionsManager.ActionPermissionsRequestCompleted += HandleActionPermissionsRequestCompleted;

        OnMicrophoneInputStarted += OnBlowingStarted;
        OnMicrophoneInputEnded += OnBlowingEnded;
    }

    void OnDisable()
    {
        PermissionsManager.ActionPermissionsRequestCompleted -= HandleActionPermissionsRequestCompleted;

        OnMicrophoneInputStarted -= OnBlowingStarted;
        OnMicrophoneInputEnded -= OnBlowingEnded;
    }

    void Update()
    {
        UpdateLoudness();

        if (isWorking)
        {
            if (IsLoudEnoughToBlow())
            {
                blowDuration += Time.deltaTime;
            }
            else
            {
                debugBlowDuration = blowDuration;
                blowDuration = 0;
            }

            isBlowing = blowDuration >= blowDurationThreshold;

            if (isBlowing && !wasBlowing)
            {
                OnMicrophoneInputStarted();
            }
            else if (!isBlowing && wasBlowing)
            {
                OnMicrophoneInputEnded();
            }

            wasBlowing = isBlowing;
        }
        else
        {
            if (wasBlowing)
            {
                OnMicrophoneInputEnded();
            }

            isBlowing = false;
            wasBlowing = false;
            blowDuration = 0;
        }
    }

    void UpdateLoudness()
    {
        loudness = GetAveragedVolume() * sensitivity;
    }

    float GetAveragedVolume()
    {
        float[] data = new float[samples];
        float a = 0;
        audioSource.GetOutputData(data, 0);
        foreach (float s in data)
        {
            a += Mathf.Abs(s);
        }
        return a / samples;
    }

    public void StartWorking()
    {
        if (PlatformRecognition.IsAndroidDevice)
        {
            var permission = AN_Permission.RECORD_AUDIO;

            if (!PermissionsManager.IsPermissionGranted(permission))
            {
                Debug.Log("android permission is not yet granted");
                Singleton<PermissionsManager>.Instance.RequestPermissions(new AN_Permission[] { permission });
            }
            else
            {
                isWorking = true;
                WorkStart();
            }
        }
        else if (PlatformRecognition.IsIOSMobile && !Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            Debug.Log("ios permission is not yet granted");
            StartCoroutine(RequestIOSPermission());
        }
        else
        {
            isWorking = true;
            WorkStart();
        }
    }

    IEnumerator RequestIOSPermission()
    {
        Debug.Log("Requesting microphone permission on iOS");

        yield return Application.RequestUserAuthorization(UserAuthorization.Microphone);

        Debug.Log("User set microphone permission on iOS to: " + Application.HasUserAuthorization(UserAuthorization.Microphone));

        if (Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            StartWorking();
            OnMicrophonePermissionCallback(true);
        }
        else
        {
            StopWorking();
            OnMicrophonePermissionCallback(false);

            #if UNITY_IOS
            IOSNativePopUpManager.showMessage(
                "Permission required", "In order to play by blowing on your phone the game requires your permission for accessing phone's microphone.\nPlease enable this permission in your device Settings -> Bubblegum Hero -> Microphone. \nThank you!"
            );
            #endif
        }
    }

    void HandleActionPermissionsRequestCompleted(AN_GrantPermissionsResult res)
    {
        foreach (var perm in res.RequestedPermissionsState)
        {
            Debug.Log("permission result: " +
                AN_PermissionMethods.GetFullName(perm.Key) + " / " +
                perm.Value.ToString());

            if (AN_PermissionMethods.GetFullName(perm.Key) == "android.permission.RECORD_AUDIO")
            {
                if (perm.Value.ToString() == "PERMISSION_GRANTED")
                {
                    StartWorking();
                    OnMicrophonePermissionCallback(true);
                }
                else
                {
                    StopWorking();
                    OnMicrophonePermissionCallback(false);
                }
            }
        }
    }

    public void StopWorking()
    {
        isWorking = false;
        WorkStop();
    }

    void WorkStart()
    {
        audioSource.clip = Microphone.Start(null, true, 1, 44100);
        audioSource.loop = true;
        audioSource.Play();
    }

    void WorkStop()
    {
        audioSource.Stop();
        Microphone.End(null);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause && isWorking)
        {
            WorkStop();
        }
        else if (!pause && isWorking)
        {
            WorkStart();
        }
    }

    public bool IsLoudEnoughToBlow()
    {
        return loudness >= loudnessThreshold;
    }

    void OnBlowingStarted()
    {
        Debug.Log("Blowing started");
    }

    void OnBlowingEnded()
    {
        Debug.Log("Blowing ended. Duration =  " + debugBlowDuration);
    }

    public float GetLoudness()
    {
        return loudness;
    }

    public void SetSensitivity(float value)
    {
        if(PlatformRecognition.IsIOSTablet)
        {
            value *= 1.5f;
        }

        sensitivity = value;
    }
}
