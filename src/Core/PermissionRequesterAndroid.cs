/*
 * Asks for the audio recording permission on Android devices only, and only when it has not
 * already been granted.
 */
using UnityEngine;

public partial class PermissionRequester : MonoBehaviour
{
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
