/*
 * Gives a Spine skeleton its own copy of every atlas material, so editing the returned copies
 * affects only this object.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public static class SpineHelper
{
    public static Material[] ChangeMaterialsToNewInstances(GameObject gameObject)
    {
        SkeletonAnimation skeleton = gameObject.GetComponent<SkeletonAnimation>();
        List<Material> newMaterials = new List<Material>();

        foreach (var atlasAsset in skeleton.SkeletonDataAsset.atlasAssets)
        {
            foreach (Material material in atlasAsset.materials)
            {
                Material newMaterial = new Material(material);
                // Keyed by the shared original, so the skeleton uses the copy wherever it would
                // use the original.
                skeleton.CustomMaterialOverride[material] = newMaterial;
                newMaterials.Add(newMaterial);
            }
        }

        return newMaterials.ToArray();
    }
}
