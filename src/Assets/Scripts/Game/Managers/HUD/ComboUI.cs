/*
 * Shows the combo counter. SetCombo either clears the display for a combo of 1 or less, optionally
 * flashing a "combo lost" popup, or runs ComboAnim. After a short delay, ComboAnim writes the
 * text, punches its scale, flashes it white, and from 5 and from 10 starts particles and looping
 * pulse tweens. Each call stops the previous animation coroutine, and lastComboValue keeps the
 * previous value so a drop can be detected.
 */
using System.Collections;
using SA.Common.Animation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ComboUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI comboText = default;
    [SerializeField] private TextMeshProUGUI amountText = default;
    [SerializeField] private GameObject comboLost = default;
    [SerializeField] private Color comboColorDefault = default;
    [SerializeField] private Color amountColorDefault = default;

    [SerializeField] private ParticleSystem comboParticles = default;

    /// <summary>
    /// Combos of 5 to 9 get the lighter effects, and 10 and above get the strongest.
    /// </summary>
    private const int effectOneThreshold = 5;
    private const int effectTwoThreshold = 10;
    
    // {0} - Combo amount
    private string comboFormat = "<size=120>x</size>{0}";

    /// <summary>
    /// -1 until the first Restart, which sets it to 0.
    /// </summary>
    private int lastComboValue = -1;

    private void Awake()
    {
        comboLost.SetActive(false);
    }

    public void Restart()
    {
        // Stops a pending ComboAnim so it can't write text back after the display is cleared.
        StopAllCoroutines();

        comboText.text = string.Empty;
        amountText.text = string.Empty;
        comboText.color = comboColorDefault;
        amountText.color = amountColorDefault;
        comboParticles.emissionRate = 0.0f;
        comboParticles.Stop();
        lastComboValue = 0;
    }

    public void SetCombo(int currentCombo, bool allowComboLost)
    {
        if (currentCombo <= 1)
        {
            // The popup appears only when the combo actually dropped, e.g. from 6 to 0;
            // OnGameContinued passes false, so restoring a combo never shows it.
            if (allowComboLost && lastComboValue > currentCombo)
            {
                ShowComboLost();
            }

            // Restart zeroes lastComboValue, but it is then set to currentCombo just below.
            Restart();
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(ComboAnim(currentCombo));
        }

        lastComboValue = currentCombo;
    }

    private void ShowComboLost()
    {
        // Re-enabling the popup restarts its animation each time it is shown.
        comboLost.SetActive(false);
        comboLost.SetActive(true);
    }

    private IEnumerator ComboAnim(int currentCombo)
    {
        comboText.color = comboColorDefault;
        amountText.color = amountColorDefault;
        // The old text stays for half a second before the new value is written.
        yield return new WaitForSeconds(0.5f);

        comboText.text = "COMBO";
        amountText.text = string.Format(comboFormat, currentCombo);

        SA_iTween.Stop(comboText.gameObject);
        SA_iTween.Stop(amountText.gameObject);

        // The amount's punch grows with the combo: 5 gives 1.2 and 10 gives 1.4.
        float scaleMod = (1f + 0.04f * currentCombo);
        SA_iTween.PunchScale(comboText.gameObject, Vector3.one * 1.025f, 1.5f);
        SA_iTween.PunchScale(amountText.gameObject, Vector3.one * scaleMod, 1.5f);

        comboText.transform.localScale = Vector3.one;
        amountText.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(0.1f);
        // 0.1 s after the punch, both texts flash white for 0.15 s, then return to their default
        // colours.
        amountText.color = Color.white;
        comboText.color = Color.white;
        yield return new WaitForSeconds(0.15f);
        amountText.color = amountColorDefault;
        comboText.color = comboColorDefault;

        // The pulse target is 1 + combo/100, so combo 12 pulses both texts to 1.12 every 1.5 s at
        // emission rate 25. Combos of 5 to 9 pulse only the amount, over 2 s, at rate 10.
        if (currentCombo >= effectTwoThreshold)
        {
            comboParticles.loop = true;
            comboParticles.emissionRate = 25f;
            comboParticles.Play();
            float scaleTo = (1 + (currentCombo * 0.01f));
            SA_iTween.ScaleTo(comboText.gameObject, SA_iTween.Hash("time", 1.5f, "x", scaleTo, "y", scaleTo, "looptype", SA_iTween.LoopType.pingPong, "easetype", EaseType.easeInOutSine));
            SA_iTween.ScaleTo(amountText.gameObject, SA_iTween.Hash("time", 1.5f, "x", scaleTo, "y", scaleTo, "looptype", SA_iTween.LoopType.pingPong, "easetype", EaseType.easeInOutSine));
        }
        else if (currentCombo >= effectOneThreshold)
        {
            comboParticles.loop = true;
            comboParticles.emissionRate = 10f;
            comboParticles.Play();
            float scaleTo = (1 + (currentCombo * 0.01f));
            SA_iTween.ScaleTo(amountText.gameObject, SA_iTween.Hash("time", 2f, "x", scaleTo, "y", scaleTo, "looptype", SA_iTween.LoopType.pingPong, "easetype", EaseType.easeInOutSine));
        }
        else
        {
            // Combos of 2 to 4 get the text animation only, with no particles.
            comboParticles.emissionRate = 0.0f;
            comboParticles.Stop();
        }
    }
}
