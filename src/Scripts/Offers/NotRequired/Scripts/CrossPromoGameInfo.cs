/*
 * Serializable inspector entry for one cross-promoted game: whether it is offered, its sprite
 * name, offer text and store IDs, exposed read-only.
 */
using System;
using UnityEngine;

[Serializable]
public class CrossPromoGameInfo
{
    [SerializeField]
    bool enabled;

    [SerializeField]
    string spriteName;

    [SerializeField]
    string offerString;

    [SerializeField]
    string iOSAppID;

    [SerializeField]
    string androidBundleID;

    public bool Enabled => enabled;

    public string SpriteName => spriteName;

    public string OfferString => offerString;

    public string IOSAppID => iOSAppID;

    public string AndroidBundleID => androidBundleID;
}
