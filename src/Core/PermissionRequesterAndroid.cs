using UnityEngine;

public partial class PermissionRequester : MonoBehaviour
{
    // The game listens through the microphone: on Android it asks for RECORD_AUDIO at start unless it is already granted.
    private void RequestAndroidPermissions()
    {
        if (!PlatformRecognition.IsAndroidDevice)
        {
            return;
        }

        var permission = AN_Permission.RECORD_AUDIO;
        if (!PermissionsManager.IsPermissionGranted(permission))
        {
            PermissionsManager.Instance.RequestPermissions(new AN_Permission[] { permission });
        }
    }
}
