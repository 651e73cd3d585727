/*
 * Shows a short feedback popup for a balloon result: a random "good" object, a combo-dependent
 * "perfect" object, or the high-score object. Each popup runs in a coroutine that hides
 * everything, shows one object for a fixed time, then hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleQualityInfoUI : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> good;

    [SerializeField]
    private List<GameObject> perfect;

    [SerializeField]
    private GameObject highscore;

    private BubbleQualityUI lastQuality;
    private Coroutine lastCoroutine;

    private void Awake()
    {
        HideAll();
    }

    private void HideAll()
    {
        good.SetActive(false);
        highscore.SetActive(false);
        perfect.SetActive(false);
    }

    public void Show(BubbleQualityUI quality, GameplayState gameplayState)
    {
        // A repeat of the same quality cancels the running coroutine so its timer restarts. A
        // different quality starts alongside the running one, whose HideAll at start clears the
        // older popup.
        if (quality == lastQuality && lastCoroutine != null)
        {
            StopCoroutine(lastCoroutine);
        }

        lastCoroutine = StartCoroutine(ShowCoroutine(quality, gameplayState));
        lastQuality = quality;
    }

    private IEnumerator ShowCoroutine(BubbleQualityUI quality, GameplayState gameplayState)
    {
        HideAll();

        switch (quality)
        {
            case BubbleQualityUI.Good:
                
                // Unity's integer Random.Range excludes the upper bound, so any index of the list
                // can be picked.
                int randomIndex = Random.Range(0, good.Count);
                good[randomIndex].SetActive(true);
                yield return new WaitForSeconds(1.33f);
                good[randomIndex].SetActive(false);

                break;
            case BubbleQualityUI.Perfect:
                
                // AddCombo has already run, so the first perfect in a row has Combo 2 and shows
                // index 0. Higher combos pick later objects, capped at the last one.
                int perfectObjectIndex = Mathf.Clamp(gameplayState.Combo - 2, 0, perfect.Count - 1);
                perfect[perfectObjectIndex].SetActive(true);
                yield return new WaitForSeconds(1.33f);
                perfect[perfectObjectIndex].SetActive(false);

                break;
            case BubbleQualityUI.Highscore:

                highscore.SetActive(true);
                SoundManager.Instance.PlayHighScore();
                yield return new WaitForSeconds(2.2f);
                highscore.SetActive(false);

                break;
        }
    }

}
