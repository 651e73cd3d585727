// Stand-in for Stan's Assets' Android runtime permissions (no phone here): a requested permission is granted, as by the player tapping Allow, and the result is raised at once.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum AN_Permission
{
    RECORD_AUDIO
}

public enum AN_PermissionState
{
    PERMISSION_GRANTED
}

public static class AN_PermissionMethods
{
    public static string GetFullName(this AN_Permission permission)
    {
        return "android.permission." + permission;
    }
}

public class AN_GrantPermissionsResult
{
    public Dictionary<AN_Permission, AN_PermissionState> RequestedPermissionsState { get; private set; }

    public AN_GrantPermissionsResult(Dictionary<AN_Permission, AN_PermissionState> requestedPermissionsState)
    {
        RequestedPermissionsState = requestedPermissionsState;
    }
}

public class PermissionsManager : Singleton<PermissionsManager>
{
    private static HashSet<AN_Permission> grantedPermissions = new HashSet<AN_Permission>();

    public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

    public static bool IsPermissionGranted(AN_Permission permission)
    {
        return grantedPermissions.Contains(permission);
    }

    public void RequestPermissions(AN_Permission[] permissions)
    {
        Dictionary<AN_Permission, AN_PermissionState> states = new Dictionary<AN_Permission, AN_PermissionState>();
        foreach (AN_Permission permission in permissions)
        {
            Debug.Log("PermissionsManager: RequestPermissions " + permission.GetFullName() + ", granted");
            grantedPermissions.Add(permission);
            states[permission] = AN_PermissionState.PERMISSION_GRANTED;
        }
        if (ActionPermissionsRequestCompleted != null)
        {
            ActionPermissionsRequestCompleted(new AN_GrantPermissionsResult(states));
        }
    }
}
