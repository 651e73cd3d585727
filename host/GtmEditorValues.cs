// The values that GoogleTagEditorMode holds in the DirectorScene (the Google Tag Manager service is not here; the game reads these in GTM dummy mode).
using System.Collections.Generic;

/// <summary>
/// Scenes.DirectorScene hands this list to GoogleTagEditorMode as "editorValues". Every value is a
/// string, so numbers, booleans and JSON are parsed by whatever reads each key.
/// </summary>
public static class GtmEditorValues
{
    /// <summary>
    /// Each call builds a new list, so changes to one scene's values never reach another list.
    /// </summary>
    public static List<GoogleTagEditorMode.Value> Create()
    {
        // Each of the four experiment entries is JSON with a single variation "A" of weight 1, so
        // a choice weighted by "varWeigth" can only land on A. The entries differ only in varData,
        // which carries cooldown settings, filesIndex or both.
        return new List<GoogleTagEditorMode.Value>
        {
            new GoogleTagEditorMode.Value { key = "expKey", value = "" },
            new GoogleTagEditorMode.Value { key = "Container Version", value = "-1" },
            new GoogleTagEditorMode.Value { key = "ExperimentWeights", value = "" },
            new GoogleTagEditorMode.Value { key = "AdsFreeTimeAfterAppInstalled", value = "300" },
            new GoogleTagEditorMode.Value { key = "AdsFreeTimeAfterAppStarted", value = "60" },
            new GoogleTagEditorMode.Value { key = "AdsFreeTimeAfterLastInterstitialShowed", value = "90" },
            new GoogleTagEditorMode.Value { key = "EnableCrossPromoAds", value = "True" },
            new GoogleTagEditorMode.Value { key = "OfferFreeTimeAfterGameInstalled", value = "300" },
            new GoogleTagEditorMode.Value { key = "OfferFreeTimeAfterGameStarted", value = "60" },
            new GoogleTagEditorMode.Value { key = "OfferFreeTimeBetweenOffers", value = "180" },
            new GoogleTagEditorMode.Value { key = "MA_SendTimeSpan", value = "60" },
            new GoogleTagEditorMode.Value { key = "MA_SendEventsThreshold", value = "20" },
            new GoogleTagEditorMode.Value { key = "MA_MaxEventsInPack", value = "50" },
            new GoogleTagEditorMode.Value { key = "MA_MaxEventsInQueueBeforeDrop", value = "1000" },
            new GoogleTagEditorMode.Value { key = "MA_URL", value = "http://127.0.0.1:8765/events" },
            new GoogleTagEditorMode.Value { key = "CrossPromoURL", value = "http://127.0.0.1:8765/crosspromo/" },
            new GoogleTagEditorMode.Value { key = "ExperimentQuests", value = "{\"name\":\"ExperimentQuests\",\"isNewPlayerRequired\":false,\"variations\":[{\"varName\":\"A\",\"varWeigth\":1,\"varData\":{\"hasCooldowns\":true,\"maxQuestsWithoutCooldown\":3,\"cooldownInMinutes\":60}}]}" },
            new GoogleTagEditorMode.Value { key = "ExperimentEconomy", value = "{\"name\":\"ExperimentEconomy\",\"isNewPlayerRequired\":false,\"variations\":[{\"varName\":\"A\",\"varWeigth\":1,\"varData\":{\"filesIndex\":1}}]}" },
            new GoogleTagEditorMode.Value { key = "ExperimentInApps", value = "{\"name\":\"ExperimentInApps\",\"isNewPlayerRequired\":false,\"variations\":[{\"varName\":\"A\",\"varWeigth\":1,\"varData\":{\"filesIndex\":1}}]}" },
            new GoogleTagEditorMode.Value { key = "ComboExperiment", value = "{\"name\":\"ComboExperiment\",\"isNewPlayerRequired\":false,\"variations\":[{\"varName\":\"A\",\"varWeigth\":1,\"varData\":{\"filesIndex\":1,\"hasCooldowns\":true,\"maxQuestsWithoutCooldown\":3,\"cooldownInMinutes\":60}}]}" },
        };
    }
}
