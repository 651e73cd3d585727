/*
 * A ScriptableObject asset of serialised on/off flags for several debug, demo and dummy modes.
 */
using UnityEngine;

public class BuildSettingsDB : ScriptableObject
{
    public bool CrosspromotionDebugMode;
    public bool OffersManagerDebugMode;
    public bool DemoExtraContent;
    public bool QuestsDebugMode;
    public bool InAppDummyMode;
    public bool GtmDummyMode;
}
