/*
 * Shows a loading screen with a progress bar while several scenes load, marks them for activation
 * once loading is done, waits for all to finish, then runs the callback. With an empty array, both
 * polling loops end after one frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScenesLoadingScreen : MonoBehaviour {
    [SerializeField]
    private GameObject loadingScreen;
    [SerializeField]
    private Image progressBar;

    public void LoadScenes (Action onLoadingEnd, params SceneLoader.CorData[] scenesCorData) {
        StartCoroutine(LoadingCor(onLoadingEnd, scenesCorData));

    }

    IEnumerator LoadingCor (Action onLoadingEnd, params SceneLoader.CorData[] scenesCorData) {
        progressBar.fillAmount = 0f;
        loadingScreen.SetActive(true);
        // Each scene counts as full at 0.9, where Unity's AsyncOperation.progress stops while
        // activation is held. For example, two scenes give 1.8, and progress of 0.9 plus 0.45
        // fills the bar to 0.75.
        float maxSum = scenesCorData.Count() * 0.9f;
        float sum = 0f;
        do {
            yield return null;
            sum = scenesCorData.Sum(x => x.asyncOperatiom.progress);
            progressBar.fillAmount = Mathf.InverseLerp(0, maxSum, sum);
        }
        while (sum < maxSum);

        progressBar.fillAmount = 1f;
        foreach (SceneLoader.CorData data in scenesCorData) {
            data.ActivateScene = true;
        }
        bool areAllDone = true;
        do {
            yield return null;
            areAllDone = AreAllDone(scenesCorData);
        }
        while (!areAllDone);

        onLoadingEnd?.Invoke();

        // The screen hides one frame after the callback runs.
        yield return null;
        loadingScreen.SetActive(false);
    }
     
    bool AreAllDone (SceneLoader.CorData[] scenesCorData) {
        bool areAllDone = true;
        foreach (SceneLoader.CorData cor in scenesCorData) {
            areAllDone &= cor.asyncOperatiom.isDone;
        }

        return areAllDone;
    }
}
