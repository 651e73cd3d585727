/*
 * Offer visual whose Init does nothing, leaving everything to the base class.
 */
using UnityEngine;

public class InterstitialOfferVisual : OfferVisual
{
    public void Init()
    {

    }
}
