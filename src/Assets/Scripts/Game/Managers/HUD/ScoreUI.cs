/*
 * Shows the score, counting up from the previous value to the new one over about 0.4 s with a
 * punch effect. Decreases and unchanged values appear at once.
 */
using SA.Common.Animation;
using System.Collections;
using TMPro;
using UnityEngine;

public class ScoreUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI scoreText = default;

    private int currentScore = 0;

    public void Restart()
    {
        StopAllCoroutines();
        scoreText.text = string.Empty;
        currentScore = 0;
    }

    public void SetScore(int score)
    {
        StartCoroutine(IncreaseScore(currentScore, score));

        // Stored at once, so the next SetScore counts from this target even if this count-up is
        // still running.
        currentScore = score;
    }

    private IEnumerator IncreaseScore(int currentScore, int score)
    {
        int difference = score - currentScore;
        if (difference <= 0)
        {
            scoreText.text = score.ToString();
            yield break;
        }

        SA_iTween.PunchScale(scoreText.gameObject, Vector3.one * 1.5f, 1f);
        float duration = 0.4f;
        float timer = 0f;
        int lerpedScore = currentScore;

        // The last pass runs with the timer just past 0.4, where Lerp clamps, so the final text is
        // exactly the new score.
        while (timer <= duration)
        {
            timer += Time.deltaTime;
            timer = Mathf.Clamp(timer, 0, 1);
            // Rounding up means a 10→20 count at a quarter of the way shows 13 (12.5 rounded up).
            lerpedScore = Mathf.CeilToInt(Mathf.Lerp(currentScore, score, timer / duration));
            scoreText.text = lerpedScore.ToString();
            yield return null;
        }
    }
}
