/*
 * Loads and unloads Unity scenes through coroutines and broadcasts static events around each step.
 * A full, non-additive load sets a busy flag that makes every load entry point return early until
 * that load finishes. Async additive loads stop before activation and wait until the caller sets
 * ActivateScene on the returned CorData or calls ActivateLastAsyncOperation. An optional ISceneCor
 * worker runs before an async load and after a synchronous one.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public static Action<string> OnSceneWillLoad = a => { };
    public static Action<string> OnSceneLoading = a => { };
    public static Action<string> OnSceneLoaded = a => { };
    public static Action<string> OnSceneWillUnload = a => { };

    public static Action<string> OnAudioFadeTime = a => { };

    /// <summary>
    /// Per-load settings plus the AsyncOperation once it is created; for async loads the caller
    /// keeps this object and flips ActivateScene to let the scene activate.
    /// </summary>
    public class CorData
    {
        public ISceneCor m_corToRun;
        public string m_sceneName;
        public bool m_useLoadingScene;
        public bool m_additiveLoad;
        public bool m_async;
            
        public bool ActivateScene { get; set; }
        public AsyncOperation asyncOperatiom;

        public CorData(ISceneCor corToRun, string sceneName, bool useLoadingScene, bool additiveLoad, bool async)
        {
            m_corToRun = corToRun;
            m_sceneName = sceneName;
            m_useLoadingScene = useLoadingScene;
            m_additiveLoad = additiveLoad;
            m_async = async;

            ActivateScene = false;
            asyncOperatiom = null;
        }
    }

    private const float MIN_LOADING_SCENE_DURATION = 3f;

    /// <summary>
    /// True while a non-additive load is in progress; every public load entry point returns early
    /// when it is set.
    /// </summary>
    private bool m_changeCorRunning;
    private string m_previousSceneName;

    /// <summary>
    /// Shared by all async loads: set by ActivateLastAsyncOperation and reset by ChangeLevelCor
    /// once it lets the pending scene activate.
    /// </summary>
    private bool activateAsyncOperation;
    private bool asyncOperationPending;

    public string p_scenePreviousName
    {
        get { return m_previousSceneName; }
        private set { m_previousSceneName = value; }
    }

    public string p_sceneName
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public bool p_isSceneLoadingNow
    {
        get { return m_changeCorRunning; }
    }

    private void Awake()
    {
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoadedAction;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoadedAction;
    }

    /// <summary>
    /// Relays Unity's sceneLoaded callback for every scene, additive ones included, as the static
    /// OnSceneLoaded event.
    /// </summary>
    private void OnSceneLoadedAction(Scene scene, LoadSceneMode loadSceneMode)
    {
        OnSceneLoaded(scene.name);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void LoadSceneAdditive(string sceneName, float delay = 0f)
    {
        if (m_changeCorRunning) return;
        StartCoroutine(ChangeLevelCor(new CorData(null, sceneName, false, true, false), delay));
    }

    /// <summary>
    /// Returns null when a full load is in progress, so callers must check the result before using
    /// it.
    /// </summary>
    public CorData LoadSceneAdditiveAsync(string sceneName)
    {
        if (m_changeCorRunning) return null;

        asyncOperationPending = true;
        CorData corData = new CorData(null, sceneName, false, true, true);
        StartCoroutine(ChangeLevelCor(corData));

        return corData;
    }

    public void ActivateLastAsyncOperation()
    {
        activateAsyncOperation = true;
    }

    public bool IsAsyncOperationPending()
    {
        return asyncOperationPending;
    }

    public void LoadScene(string sceneName, bool useLoadingScene, float withUnscaledDelay)
    {
        if (m_changeCorRunning) return;

        // A zero delay goes straight to the immediate overload, which also avoids dividing by zero
        // in LoadSceneWithDelay.
        if (Mathf.Approximately(0f, withUnscaledDelay))
        {
            LoadScene(sceneName, useLoadingScene, null);
        }
        else
        {
            // The flag is set here, before the delay starts, so LoadSceneWithDelay calls
            // ChangeLevelCor directly; going through LoadScene would return early on this flag.
            m_changeCorRunning = true;
            StartCoroutine(LoadSceneWithDelay(sceneName, withUnscaledDelay, useLoadingScene));
        }
    }


    public void LoadScene(string sceneName, bool useLoadingScene = false, ISceneCor corToRun = null)
    {
        if (m_changeCorRunning) return;

        OnSceneWillLoad(sceneName);
        m_changeCorRunning = true;
        StartCoroutine(ChangeLevelCor(new CorData(corToRun, sceneName, useLoadingScene, false, false)));
    }

    private IEnumerator LoadSceneWithDelay(string sceneName, float withUnscaledDelay = 0f, bool useLoadingScene = false)
    {
        OnSceneWillLoad(sceneName);

        float t = 0;
        // Each frame, t grows by that frame's share of the delay, in unscaled time so a zero
        // timescale does not stall it. With a 0.5 s delay and 0.1 s frames, t passes 1 after about
        // five or six frames.
        while (t <= 1)
        {
            t += Time.unscaledDeltaTime / withUnscaledDelay;
            yield return 0;
        }

        yield return StartCoroutine(ChangeLevelCor(new CorData(null, sceneName, useLoadingScene, false, false)));
    }

    private IEnumerator ChangeLevelCor(CorData corData, float delay = 0)
    {
        yield return new WaitForSeconds(delay);

        OnSceneLoading(corData.m_sceneName);

        if (corData.m_async)
        {
            if (corData.m_corToRun != null)
            {
                yield return StartCoroutine(corData.m_corToRun.Worker());
            }

            AsyncOperation operationaAsync = SceneManager.LoadSceneAsync(corData.m_sceneName,
                corData.m_additiveLoad ? LoadSceneMode.Additive : LoadSceneMode.Single);

            corData.asyncOperatiom = operationaAsync;
            operationaAsync.allowSceneActivation = false;

            // Keeps the load at its pre-activation stage until either the per-load flag or the
            // shared flag is raised.
            while (!corData.ActivateScene && !activateAsyncOperation)
            {
                yield return 0;
            }

            operationaAsync.allowSceneActivation = true;
            activateAsyncOperation = false;
            asyncOperationPending = false;
        }
        else
        {
            OnAudioFadeTime(corData.m_sceneName);

            SceneManager.LoadScene(corData.m_sceneName,
                corData.m_additiveLoad ? LoadSceneMode.Additive : LoadSceneMode.Single);

            if (corData.m_corToRun != null)
            {
                yield return StartCoroutine(corData.m_corToRun.Worker());
            }
        }

        // Additive loads never set the busy flag, so only a full load clears it.
        if (!corData.m_additiveLoad) m_changeCorRunning = false;
        p_scenePreviousName = p_sceneName;
    }

    private IEnumerator LoadLevelWithProgressBar(string levelName, AsyncOperation asyncOperation)
    {
        Material mat = GameObject.FindWithTag("ProgressBar").GetComponent<Renderer>().material;

        float t = 0;

        bool fadingMusicCalled = false;

        while (t <= 1)
        {
            t += Time.deltaTime / MIN_LOADING_SCENE_DURATION;

            float progress = Mathf.Min(new float[] {t, asyncOperation.progress, 1});

            if (t >= 0.7f && !fadingMusicCalled)
            {
                fadingMusicCalled = true;
                OnAudioFadeTime(levelName);
            }

            mat.SetFloat("_MaxX", progress);
            yield return 0;
        }
    }

    public void UnloadScene(string sceneName)
    {
        SceneManager.UnloadSceneAsync(sceneName);
    }

    public void UnloadScene(string sceneName, float delay)
    {
        StartCoroutine(UnloadSceneDelayed(sceneName, delay));
    }

    /// <summary>
    /// OnSceneWillUnload fires before the wait, so listeners get the whole delay to react before
    /// UnloadSceneAsync starts.
    /// </summary>
    private IEnumerator UnloadSceneDelayed(string sceneName, float delay)
    {
        OnSceneWillUnload(sceneName);

        yield return new WaitForSeconds(delay);

        UnloadScene(sceneName);
    }
}
