/*
 * Picks one cross-promoted game from a JSON list cached in PlayerPrefs and hands it to the
 * full-screen ad view. When the list is empty it sends the player straight to the loading scene
 * instead. Init must run first, since it stores the director that both outcomes call. In both
 * branches the content downloader is started afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionManager : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Empty after Initialize, and stays empty if the cached string is missing or fails to parse.
    /// </summary>
    List<GamesInfo> gamesInfo;
    string fullScreenAdsGameName;
    ICrossPromotionSceneDirector director;

    #endregion

    #region Universal Methods

    public static bool IsCustomAdShowing { get; set; }

    public void Init(ICrossPromotionSceneDirector director)
    {
        this.director = director;
        Initialize();
    }

    void Initialize()
    {
        gamesInfo = new List<GamesInfo>();
        LoadAds();
    }

    void LoadAds()
    {
        LoadGamesInfo();
        if (gamesInfo.Count > 0)
        {
            FullScreenCrossPromotionManager fullScreenAd = FindObjectOfType<FullScreenCrossPromotionManager>();
            fullScreenAd.LoadFullScreenAds(RandomGame(), director);
        }
        else
        {
            IsCustomAdShowing = false;
            director.OpenLoadingScene();
        }

        CrossPromoAdsDownloader downloader = FindObjectOfType<CrossPromoAdsDownloader>();
        downloader.LoadContent();
    }

    #endregion

    #region Ads Uniqe Methods

    void LoadGamesInfo()
    {
        string gameInfoString = PlayerPrefs.GetString("CROSSPROMO_GAMES_INFO_JSON_STRING", string.Empty);
        try
        {
            if (!string.IsNullOrEmpty(gameInfoString))
                gamesInfo = GamesInfo.ParseJsonToGamesInfo(gameInfoString);
        }
        catch (Exception ex)
        {
            // Clearing the bad string means the next start finds no cached list instead of failing
            // on the same text again.
            PlayerPrefs.SetString("CROSSPROMO_GAMES_INFO_JSON_STRING", string.Empty);
            Debug.LogError("CrossPromo: Error parsing json " + ex.Message);
        }
    }

    /// <summary>
    /// Weighted pick over a running sum. With probabilities 0.2, 0.5 and 0.3, the sorted sums are
    /// 0.2, 0.5 and 1.0, so a roll of 0.4 returns the 0.3 game. If the probabilities add up to less
    /// than the roll, the first game in list order is returned.
    /// </summary>
    GamesInfo RandomGame()
    {
        float randVal = UnityEngine.Random.value;
        float currentProb = 0f;

        // Ensure probabilities in ascending order
        foreach (GamesInfo ai in gamesInfo.OrderBy(x => x.Probability))
        {
            currentProb += ai.Probability;

            // If within the probability range
            if (currentProb >= randVal)
                return ai;
        }

        return gamesInfo.ElementAt(0);
    }
    #endregion
}
