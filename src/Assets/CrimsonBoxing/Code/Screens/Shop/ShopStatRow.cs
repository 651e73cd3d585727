/*
 * Draws one stat comparison row, coloring a fixed set of stat points to compare this gum's amount
 * against the selected gum's. Each SetRow call first resets every point and hides the glow. It
 * then colors this gum's points, and marks either the shortfall with the worst sprite or the
 * surplus with outlines and a sized glow. Amounts are used as indices into statPoints, so they
 * must not exceed its length.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopStatRow : MonoBehaviour
{
    const float GLOW_HEIGHT = 163f;
    const float GLOW_START_WIDTH = 100f;
    const float GLOW_WIDTH_PER_ITEM = 50f;

    [SerializeField]
    GumStatUI[] statPoints;
    [SerializeField]
    Color colorEmpty;
    [SerializeField]
    Color colorSelectedGum;
    [SerializeField]
    Color colorThisGum;
    [SerializeField]
    Color colorMore;
    [SerializeField]
    Color outLineColor;

    [SerializeField]
    Sprite worstStatImage;
    [SerializeField]
    Sprite normalStatImage;

    [SerializeField]
    RectTransform glow;

    
    public void SetRow(int selectedGumAmount, int thisGumAmount)
    {
        ResetGlow();
        ResetStatPoints();

        // Colors points 0 to thisGumAmount-1; the from argument is not used by that method.
        SetThisGumAmount(0, thisGumAmount);

        // Example: selected 5 and this 2 mark points 2, 3 and 4 with the worst sprite in the
        // selected gum's color.
        if (thisGumAmount < selectedGumAmount)
        {
            int worseAmount = selectedGumAmount - thisGumAmount;
            SetWorstStats(selectedGumAmount - worseAmount, worseAmount);
        }
        // Example: selected 3 and this 5 outline points 3 and 4 and place the glow over them.
        if (thisGumAmount > selectedGumAmount)
        {
            int betterAmount = thisGumAmount - selectedGumAmount;
            SetBetterStats(selectedGumAmount, betterAmount);
        }
    }    

    void ResetGlow()
    {
        glow.gameObject.SetActive(false);
        glow.GetComponent<Image>().color = colorMore;
    }

    void ResetStatPoints()
    {
        for (int i = 0; i < statPoints.Length; i++)
        {
            statPoints[i].Outline.SetActive(false);
            statPoints[i].Outline.GetComponent<Image>().color = outLineColor;
            statPoints[i].StatImage.sprite = normalStatImage; 
            statPoints[i].StatImage.color = colorEmpty;
        }
    }

    void SetWorstStats(int from, int amount)
    {
        for (int i = from; i < from + amount; i++)
        {
            statPoints[i].StatImage.sprite = worstStatImage;
            statPoints[i].StatImage.color = colorSelectedGum;
        }
    }
    void SetThisGumAmount(int from, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            statPoints[i].StatImage.color = colorThisGum;
        }
    }
    void SetBetterStats(int from, int amount)
    {
        for (int i = from; i < from + amount; i++)
        {
            statPoints[i].Outline.SetActive(true);
            statPoints[i].StatImage.color = colorMore;
        }

        SetupGlow(from, amount);
    }

    void SetupGlow(int from, int amount)
    {
        glow.gameObject.SetActive(true);

        // Centers the glow between the first and last surplus points in world space.
        glow.position = (statPoints[from].transform.position + statPoints[from + (amount - 1)].transform.position) / 2;

        glow.sizeDelta = glow.sizeDelta.ChangeY(GLOW_HEIGHT);
        // Width grows by 50 per point on a base of 100; for example, 2 surplus points give 200.
        glow.sizeDelta = glow.sizeDelta.ChangeX(amount * GLOW_WIDTH_PER_ITEM + GLOW_START_WIDTH);
    }
}
