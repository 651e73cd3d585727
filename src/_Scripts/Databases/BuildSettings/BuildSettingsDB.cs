using UnityEngine;

// Switches of a build: debug modes of the offers, quests and cross-promotion, extra demo content, and dummy in-app and tag-manager services.
public class BuildSettingsDB : ScriptableObject
{
    public bool CrosspromotionDebugMode;
    public bool OffersManagerDebugMode;
    public bool DemoExtraContent;
    public bool QuestsDebugMode;
    public bool InAppDummyMode;
    public bool GtmDummyMode;
}
