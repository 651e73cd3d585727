/*
 * Picks which offer, if any, to show, and otherwise sends the player to the start scene. Init
 * tries a debug offer first, then the onboarding gum offer, then a timed offer drawn from priority
 * tiers. Every dead end falls back to OpenStartScene. The shown offer gets callbacks to go on to
 * the start scene or to open the gum machine in the shop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OfferSceneManager : MonoBehaviour
{
    [SerializeField] private IOfferManager debugOfferManager;
    [SerializeField] private GumFreeOfferManager onboardingOfferManager;
    [SerializeField] private Transform offerParent;

    /// <summary>
    /// Each inner list is one tier. GetOffer walks the tiers top-down and uses the first tier that
    /// has any ready offer.
    /// </summary>
    [Header("Higher in list = higher priority")]
    [SerializeField] private List<OfferInfoList> priorityOffers;

    private IOfferSceneDirector director;

    private bool debugMode
    {
        get { return DBs.BuildSettingsDB.OffersManagerDebugMode; }
    }

    public void Init(IOfferSceneDirector director)
    {
        this.director = director;

        if (debugMode && debugOfferManager != null)
        {
            ActivateOffer(debugOfferManager);
        }
        else if (onboardingOfferManager.IsReady())
        {
            ActivateOffer(onboardingOfferManager);
        }
        else if (IsTimeToShowOffer())
        {
            IOfferManager offer = GetOffer();
            if (offer != null)
            {
                // Only offers from the priority tiers stamp this time, so debug and onboarding
                // offers do not restart the cooldown checked by IsTimeToShowOffer.
                DeviceData.LastTimeOfferShowed = DateTime.Now;
                ActivateOffer(offer);
            }
            else
            {
                OpenStartScene();
            }
        }
        else
        {
            OpenStartScene();
        }
    }

    private void ActivateOffer(IOfferManager offer)
    {
        offer.Show(offerParent, OpenStartScene, director.OpenGumMachineInShopScene);
    }

    private bool IsTimeToShowOffer()
    {
        // All three gaps, in seconds, must exceed their thresholds. For example, an install 600 s
        // ago against a 300 s threshold passes that check, but an offer shown 100 s ago against a
        // 120 s gap blocks the whole result.
        float installAgo = (float) (DateTime.Now - DeviceData.InstallTime).TotalSeconds;
        float appStartedAgo = (float) (DateTime.Now - DeviceData.AppStartedTime).TotalSeconds;
        float lastOfferShowedAgo = (float) (DateTime.Now - DeviceData.LastTimeOfferShowed).TotalSeconds;

        return installAgo > GTMParameters.OfferFreeTimeAfterGameInstalled
               && appStartedAgo > GTMParameters.OfferFreeTimeAfterGameStarted
               && lastOfferShowedAgo > GTMParameters.OfferFreeTimeBetweenOffers;
    }

    private IOfferManager GetOffer()
    {
        foreach (OfferInfoList offerInfoList in priorityOffers)
        {
            IOfferManager offer = GetOfferFromSpecificPriority(offerInfoList.list);

            if (offer != null)
            {
                return offer;
            }
        }

        return null;
    }

    private IOfferManager GetOfferFromSpecificPriority(List<OfferInfo> list)
    {
        if (list != null && list.Count > 0)
        {
            // Offers that are not ready are dropped before drawing; the rest are paired with their
            // weight and one is picked by RandomWithProbability.
            List<OfferInfo> readyOffers = list.FindAll(x => x.manager.IsReady());

            if (readyOffers != null && readyOffers.Count > 0)
            {
                List<ObjectWithProbability<IOfferManager>> probabilities = new List<ObjectWithProbability<IOfferManager>>();
                
                foreach (OfferInfo offer in readyOffers)
                {
                    probabilities.Add(new ObjectWithProbability<IOfferManager>(offer.manager, offer.weight));
                }

                return probabilities.RandomWithProbability();
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    private void OpenStartScene()
    {
        director.OpenStartScene();
    }
}

[Serializable]
public class OfferInfo
{
    public IOfferManager manager;
    public int weight = 1;
}

[Serializable]
public class OfferInfoList
{
    public List<OfferInfo> list = new List<OfferInfo> { };
}
