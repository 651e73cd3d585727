/*
 * Shows one gum slot inside a world pack. Setup gives the slot its ID, its unlocked sprite and its
 * owning pack. The two SetState methods choose the sprite, tint and scale for the locked, unlocked
 * or selected look. The stored state then decides what a click does: locked opens the pack's
 * randomizer, while unlocked or selected opens the info pop-up for this gum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGum : MonoBehaviour
{
    [SerializeField] private Image gumImage = null;

    [SerializeField] private int gumID;
    [SerializeField] private ShopGumPack gumPack = null;

    [SerializeField] private Sprite spriteLocked = null;
    [SerializeField] private Sprite spriteUnlocked = null;

    /// <summary>
    /// Written by both SetState methods and read by OnButtonGum; it keeps the enum's default value
    /// until one of them runs.
    /// </summary>
    private ShopGumState currentState;

    public void Setup(int gumID, Sprite spriteUnlocked, ShopGumPack gumPack)
    {
        this.gumPack = gumPack;
        this.gumID = gumID;
        this.spriteUnlocked = spriteUnlocked;
    }

    public int GetGumID()
    {
        return gumID;
    }

    public void SetStateInGumsTab(ShopGumState state)
    {
        currentState = state;

        // In the gum tab, unlocked and selected gums both use the unlocked sprite and differ only
        // in tint and scale.
        switch (state)
        {
            case ShopGumState.Locked:
                SetLocked(Color.white);
                break;
            case ShopGumState.Unlocked:
                SetUnlocked(Color.white.ChangeA(0.5f));
                break;
            case ShopGumState.Selected:
                SetSelected(Color.white);
                break;
        }
    }

    public void SetStateInWorldsTab(ShopGumState state)
    {
        currentState = state;

        switch (state)
        {
            case ShopGumState.Locked:
                // In the worlds tab, locked gums get a bluish, partly transparent tint instead of
                // plain white.
                SetLocked(new Color(0.5f, 0.5f, 0.7f, 0.7f));
                break;
            case ShopGumState.Unlocked:
                SetUnlocked(Color.white);
                break;
            case ShopGumState.Selected:
                SetSelected(Color.white);
                break;
        }
    }

    private void SetLocked(Color color)
    {
        transform.localScale = Vector3.one;
        gumImage.color = color;
        gumImage.sprite = spriteLocked;
    }

    private void SetUnlocked(Color color)
    {
        transform.localScale = Vector3.one;
        gumImage.color = color;
        gumImage.sprite = spriteUnlocked;
    }

    private void SetSelected(Color color)
    {
        // Selected gums are drawn 15% larger, and the other states reset the scale to 1 so a
        // deselected gum shrinks back.
        transform.localScale = Vector3.one * 1.15f;
        gumImage.color = color;
        gumImage.sprite = spriteUnlocked;
    }


    public void OnButtonGum()
    {
        Debug.Log(string.Format("Gum {0} clicked", gumID));
        switch (currentState)
        {
            case ShopGumState.Locked:
                gumPack.ShowRandomizer();
                break;
            case ShopGumState.Unlocked:
                gumPack.ShowGumInfoPopUp(gumID);
                break;
            case ShopGumState.Selected:
                gumPack.ShowGumInfoPopUp(gumID);
                break;
        }
    }
}
