/*
 * Requests the Android permissions as soon as this component wakes.
 */
using UnityEngine;

public partial class PermissionRequester : MonoBehaviour
{
    private void Awake()
    {
        RequestAndroidPermissions();
    }
}
