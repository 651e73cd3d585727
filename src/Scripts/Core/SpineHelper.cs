using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public static class SpineHelper
{
    // Gives the skeleton on the GameObject its own copies of its atlas materials, so that tinting one character does not tint every other.
    public static Material[] ChangeMaterialsToNewInstances(GameObject gameObject)
    {
        SkeletonAnimation skeleton = gameObject.GetComponent<SkeletonAnimation>();
        List<Material> newMaterials = new List<Material>();

        foreach (var atlasAsset in skeleton.SkeletonDataAsset.atlasAssets)
        {
            foreach (Material material in atlasAsset.materials)
            {
                Material newMaterial = new Material(material);
                skeleton.CustomMaterialOverride[material] = newMaterial;
                newMaterials.Add(newMaterial);
            }
        }

        return newMaterials.ToArray();
    }
}
