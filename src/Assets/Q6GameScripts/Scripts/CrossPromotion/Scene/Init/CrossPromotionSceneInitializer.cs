/*
 * Hands the scene director to the manager held by the generic initializer base.
 */
using UnityEngine;

public class CrossPromotionSceneInitializer : GenericSceneInitializer<CrossPromotionSceneInitializer, ICrossPromotionSceneDirector, CrossPromotionSceneManager>
{
    public void Init(ICrossPromotionSceneDirector director)
    {
        this.manager.Init(director);
    }
}
