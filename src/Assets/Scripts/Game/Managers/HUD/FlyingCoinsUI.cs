/*
 * Animates up to ten pooled coin images flying from startPos to endPos, shrinking and fading,
 * launched one after another. When a coin lands it can play the coin sound, and it bumps the
 * linked CoinsUI and CoinsBarUI if they are set. CoinsUI drives it with the number of coins
 * gained, and Restart hides every pooled image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FlyingCoinsUI : MonoBehaviour
{
    [SerializeField] private CoinsUI coinsUI = default;
    [SerializeField] private CoinsBarUI coinsBarUI = default;
    [SerializeField] private Image[] coinsPool = default;
    [SerializeField] private Transform startPos = default;
    [SerializeField] private Transform endPos = default;
    [SerializeField] private Vector3 startScale = Vector3.one * 2f;
    [SerializeField] private Vector3 endScale = Vector3.one;
    [SerializeField] private float startAlpha = 1f;
    [SerializeField] private float endAlpha = 0.25f;
    [SerializeField] private float flyTime = 0.5f;

    /// <summary>
    /// Gap between launches: with the default 0.2 s initial delay, coins start at 0.2, 0.3, 0.4 s
    /// and so on.
    /// </summary>
    private float consecutiveDelay = 0.1f;

    public void Restart()
    {
        HideAllCoins();
    }

    public void SpawnFlyingCoins(int amount, bool useSound, float initialDelay = 0.2f)
    {
        // Negative amounts spawn nothing, and anything above ten is capped at ten.
        amount = Mathf.Clamp(amount, 0, 10);

        for (int i = 0; i < amount; i++)
        {
            SpawnCoin(initialDelay + (consecutiveDelay * i), useSound);
        }
    }

    private void HideAllCoins()
    {
        for (int i = 0; i < coinsPool.Length; i++)
        {
            coinsPool[i].gameObject.SetActive(false);
        }
    }

    private void SpawnCoin(float delay, bool useSound)
    {
        StartCoroutine(FlyCoin(GetCoinFromPool(), delay, useSound));
    }

    /// <summary>
    /// Returns the first inactive image; if all are active, the first is reused and gets a second
    /// coroutine moving it.
    /// </summary>
    private Image GetCoinFromPool()
    {
        for (int i = 0; i < coinsPool.Length; i++)
        {
            if (coinsPool[i].gameObject.activeSelf == false)
            {
                return coinsPool[i];
            }
        }

        return coinsPool[0];
    }

    private IEnumerator FlyCoin(Image coin, float delay, bool useSound)
    {
        // Activated and scaled to zero at once, so the pool treats it as taken while it waits out
        // its delay.
        coin.gameObject.SetActive(true);
        coin.transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(delay);

        // A zero-duration fade snaps alpha to startAlpha, then a second fade runs to endAlpha over
        // the flight.
        coin.CrossFadeAlpha(startAlpha, 0, true);
        coin.CrossFadeAlpha(endAlpha, flyTime, true);

        float timer = 0f;

        while (timer < flyTime)
        {
            timer += Time.deltaTime;
            // Progress can pass 1 on the last frame, but Lerp clamps it so the coin ends exactly
            // at endPos.
            coin.transform.position = Vector3.Lerp(startPos.position, endPos.position, timer / flyTime);
            coin.transform.localScale = Vector3.Lerp(startScale, endScale, timer / flyTime);

            yield return null;
        }

        // Deactivating it returns it to the pool.
        coin.gameObject.SetActive(false);

        if (useSound)
        {
            SoundManager.Instance.PlayCoinEarned();
        }

        if (coinsUI != null)
        {
            coinsUI.BumpCoin();
        }
        if (coinsBarUI != null)
        {
            coinsBarUI.BumpCoin();
        }
    }
}
