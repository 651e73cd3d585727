/*
 * Shows a full-screen image ad for one cross-promoted game and routes the player onward.
 * LoadFullScreenAds stores the director and game, then SetImage loads the cached picture, crops it
 * to the screen shape and reveals the view. Any exception there hides the view and opens the
 * loading scene. The store button and Escape are ignored until a few frames have passed. Both the
 * store and close paths clear IsCustomAdShowing and open the loading scene.
 */
using System.IO;
using SelbeDor;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FullScreenCrossPromotionManager : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField] CrossPromotionManager customAdsManager;
    [SerializeField] Image adsImage;
    [SerializeField] RectTransform backButton;
    [SerializeField] GameObject Content;

    #endregion

    #region Fields

    bool canOpenAds;
    /// <summary>
    /// Counts the first Update calls and reaches 3 on the third, so clicks and Escape are accepted
    /// from the fourth frame on.
    /// </summary>
    int numberOfUpdate;
    ICrossPromotionSceneDirector director;
    GamesInfo adsInfo;

    #endregion

    #region Private Methods

    void Update()
    {
        if (numberOfUpdate > 2)
        {
            canOpenAds = true;
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnCloseAdsClick();
            }
        }
        else
        {
            numberOfUpdate++;
        }
    }

    #endregion

    #region Universal Methods

    public void LoadFullScreenAds(GamesInfo gameInfo, ICrossPromotionSceneDirector director)
    {
        this.director = director;
        adsInfo = gameInfo;
        SetImage();
    }

    void SetImage()
    {
        try
        {
            string filePath = Application.persistentDataPath + "/FullScreen" + adsInfo.GameName + ".jpg";
            // The 4x4 size is only a starting point; LoadImage replaces it with the decoded
            // picture's size.
            var tex = new Texture2D(4, 4, TextureFormat.RGB24, false);
            tex.LoadImage(File.ReadAllBytes(filePath));

            // Keeps 74.6% of the width on a 9:16 screen and the full width on 3:4. On 2:3 the
            // factor is about 0.556, giving about 0.887. Lerp clamps its factor, so screens
            // narrower than 9:16 stay at 74.6%.
            float cropWidth = tex.width * Mathf.Lerp(0.746f, 1.0f, RatioFactor());
            float cropHeight = tex.height;
            if (CommonMethods.Is2_1Ratio())
            {
                // Rect is a struct, so changing adsImageRect below does not resize the image; the
                // altered height only feeds the scale ratio.
                Rect adsImageRect = adsImage.GetComponent<RectTransform>().rect;
                cropHeight = Mathf.Min(cropHeight, cropWidth * 1.777777f);
                float prevImageHeight = adsImageRect.height;
                adsImageRect.height = Mathf.Min(adsImageRect.height, adsImageRect.width * 1.777777f);

                adsImage.transform.localScale = adsImage.transform.localScale.ChangeY(adsImageRect.height / prevImageHeight);
                float yScaleratio = backButton.localScale.y / adsImage.transform.localScale.y;
                backButton.localScale = backButton.localScale.ChangeY(yScaleratio);
            }


            // Centres the crop, and the zero pivot below places the sprite from its lower-left
            // corner.
            float xOrg = (tex.width - cropWidth) / 2;
            float yOrg = (tex.height - cropHeight) / 2;

            var newRect = new Rect(xOrg, yOrg, cropWidth, cropHeight);
            Sprite croppedSprite = Sprite.Create(tex, newRect, new Vector2(0f, 0f));
            adsImage.sprite = croppedSprite;
            Content.SetActive(true);
            gameObject.GetComponent<CanvasGroup>().alpha = 1;
            CrossPromotionManager.IsCustomAdShowing = true;
            SelbeDor.CrossPlatformAds.Displayed.LogEvent(adsInfo.GameName);
        }
        catch (Exception)
        {
            // A missing image file throws from ReadAllBytes and lands here, so the ad is skipped.
            gameObject.SetActive(false);
            director.OpenLoadingScene();
        }
    }

    float RatioFactor()
    {
        // Divides the short side by the long side, so orientation does not matter; the result maps
        // 9:16 to 0 and 3:4 to 1.
        float aspectRatio = 0f;
        float minAspectRatio = 0.5625f; // 9.0 / 16.0
        float maxAspectRatio = 0.75f; // 3.0 / 4.0
        if (IsPortrait())
        {
            aspectRatio = (float)Screen.width / (float)Screen.height;
        }
        else
        {
            aspectRatio = (float)Screen.height / (float)Screen.width;
        }

        float maxRatioDiff = maxAspectRatio - minAspectRatio;
        float currentRatioDiff = aspectRatio - minAspectRatio;

        return currentRatioDiff / maxRatioDiff;
    }

    bool IsPortrait()
    {
        return Screen.height > Screen.width;
    }

    public void StartGameOrStore()
    {
        // Does nothing until Update has set canOpenAds, so presses during the first three frames
        // are dropped.
        if (canOpenAds == true)
        {
            CrossPlatformAds.Clicked.LogEvent(adsInfo.GameName);
            // Opens the platform store page for the game's GameID before leaving the ad.
            Application.OpenURL("market://details?id=" + adsInfo.GameID);
            gameObject.SetActive(false);
            CrossPromotionManager.IsCustomAdShowing = false;
            director.OpenLoadingScene();
        }
    }

    public void OnCloseAdsClick()
    {
        CrossPlatformAds.Skipped.LogEvent(adsInfo.GameName);
        gameObject.SetActive(false);
        CrossPromotionManager.IsCustomAdShowing = false;
        director.OpenLoadingScene();
    }

    #endregion
}
