/*
 * Appends "_TV" to a scene name on TV platforms, so "Menu" becomes "Menu_TV".
 */
using UnityEngine;

public class SceneNameController : MonoBehaviour {

	public static string GetSceneName(string normalSceneName) {
        if (PlatformRecognition.IsTV)
            normalSceneName += "_TV";
        return normalSceneName;
    }
}
