/*
 * Runs a countdown on a button: after a real-time delay, a fill mask grows from 0 to 1 over
 * duration seconds. The button is then disabled and the callback invoked. Clicking stops the timer
 * without calling the callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TimedButton : MonoBehaviour
{
    [SerializeField]
    float duration = 5;

    [SerializeField]
    Button button;
    [SerializeField]
    Image fillMask;

    Coroutine timerCoroutine;

    System.Action onTimerEnd;


    private void OnDisable()
    {
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }        
    }

    public void StartTimedButton(float delay, System.Action onTimerEnd)
    {
        this.onTimerEnd = onTimerEnd;

        button.interactable = true;
        fillMask.fillAmount = 0;

        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }

        timerCoroutine = StartCoroutine(Timer(delay));
    }

    IEnumerator Timer(float delay)
    {
        // The delay ignores time scale, but the fill below uses scaled Time.deltaTime.
        yield return new WaitForSecondsRealtime(delay);

        float timer = 0;
        // The loop runs until the timer passes duration; the fill is then forced to exactly 1.
        while (timer <= duration)
        {
            timer += Time.deltaTime;
            fillMask.fillAmount = timer / duration;
            
            yield return null;
        }

        fillMask.fillAmount = 1;
        button.interactable = false;

        if (onTimerEnd != null)
        {
            onTimerEnd();
        }
        
    }

    /// <summary>
    /// Stopping here means onTimerEnd never fires for a clicked button.
    /// </summary>
    public void OnTimedButtonClicked()
    {
        button.interactable = false;
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }
    }
}
