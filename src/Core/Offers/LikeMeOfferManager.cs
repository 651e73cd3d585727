/*
 * Runs the offer that grants a character in exchange for visiting an external page. IsReady allows
 * the offer only while the like button was never pressed and at least one character in an unlocked
 * world is still unbought. Show picks one of those characters at random and passes it to the
 * visual. A click grants and remembers the character, and one second later the visual plays its
 * unlock animation and the character becomes the selected one.
 */
using System.Collections;
using UnityEngine;

public class LikeMeOfferManager : IOfferManager
{
    private LikeMeOfferVisual offerVisual;
    private int choosedCharacterForLike;
    private System.Action onCloseOfferAction;

    public override bool IsReady()
    {
        // GetCharacters(false) lists only unbought characters in unlocked available worlds, so an
        // empty list keeps this offer from showing.
        return !DeviceData.LikeMeClicked && StoredDataHelper.GetCharacters(false).Count > 0;
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        this.onCloseOfferAction = onCloseOfferAction;

        offerVisual = (LikeMeOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
        // The character must be chosen before Init, because Init spawns this exact character and
        // SelectAndClose later grants it.
        choosedCharacterForLike = GetRandomCharacterForLike();
        offerVisual.Init(OnLikeMeButtonClicked, choosedCharacterForLike);
    }

    private int GetRandomCharacterForLike()
    {
        return StoredDataHelper.GetCharacters(false).RandomElement();
    }

    private void OnLikeMeButtonClicked()
    {
        // The flag is set first, so IsReady stays false from now on even if the rest of the
        // handler fails.
        DeviceData.LikeMeClicked = true;
        Application.OpenURL("http://www.facebook.com/telrenex");
        // The character is granted at once, before the one-second wait, so the reward is kept even
        // if the offer closes early.
        StoredDataHelper.SetCharacterBought(choosedCharacterForLike);
        StartCoroutine(SelectAndClose());
    }

    private IEnumerator SelectAndClose()
    {
        yield return new WaitForSeconds(1f);
        offerVisual.OnFacebookPageVisited();
        DeviceData.SelectedCharacter = choosedCharacterForLike;
    }
}
