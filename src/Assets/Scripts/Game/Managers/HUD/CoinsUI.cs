/*
 * Shows the round's coin count. It launches one flying coin per coin gained through FlyingCoinsUI,
 * which caps each burst at ten, and hides them all when the count returns to zero.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CoinsUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI coinsText = default;
    [SerializeField] private Animator coinAnim = default;
    [SerializeField] private FlyingCoinsUI flyingCoins = default;
    [SerializeField] private HorizontalLayoutGroup layout = default;

    private int lastCoins = 0;

    public void SetCoins(int coins)
    {
        coinsText.text = coins.ToString();

        // Going from 3 to 7 spawns 4 coins; a decrease asks for a negative amount, which spawns
        // none.
        flyingCoins.SpawnFlyingCoins(coins - lastCoins, false);
        lastCoins = coins;

        // Coroutines can't start on an inactive object, so the layout nudge is skipped then.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(RefreshLayoutSize());
        }

        if (coins == 0)
        {
            flyingCoins.Restart();
        }
    }

    public void BumpCoin()
    {
        coinAnim.Play("Bump", 0, 0f);
    }

    IEnumerator RefreshLayoutSize()
    {
        // Changing the spacing for one frame makes the layout group recompute around the new text
        // width.
        layout.spacing = 1;
        yield return new WaitForEndOfFrame();
        layout.spacing = 0;
    }
}
