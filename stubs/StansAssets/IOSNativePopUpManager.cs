// Stand-in for Stan's Assets' native message popup (no phone here): the message is printed.
using UnityEngine;

public class IOSNativePopUpManager
{
    public static void showMessage(string title, string message)
    {
        Debug.Log("IOSNativePopUpManager: showMessage " + title + ": " + message);
    }
}
