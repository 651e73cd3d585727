/*
 * Forwards the offer scene director to the Inspector-assigned manager on Init.
 */
using UnityEngine;

public class OfferSceneInitializer : GenericSceneInitializer<OfferSceneInitializer, IOfferSceneDirector, OfferSceneManager> {

    public void Init (IOfferSceneDirector director) {
        manager.Init(director);
    }
}
