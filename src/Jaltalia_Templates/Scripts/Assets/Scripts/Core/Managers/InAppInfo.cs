/*
 * Serializable, read-only description of one in-app product as set in the inspector: its enum
 * value, store ID, integer price, Unity Purchasing product type and display name. The price text
 * comes from CommonMethods.GetPriceAsStringWith99 applied to the integer price, the same helper
 * the dummy manager uses for its price map.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class InAppInfo
{
    [SerializeField] private InAppProduct Product_p;
    [SerializeField] private string ProductID_p;
    [SerializeField] private int Price_p;
    [SerializeField] private ProductType ProductType_p;
    [SerializeField] private string Name_p;

    public InAppProduct Product
    {
        get
        {
            return Product_p;
        }
    }

    public string ProductID
    {
        get
        {
            return ProductID_p;
        }
    }

    public int Price
    {
        get
        {
            return Price_p;
        }
    }

    public ProductType ProductType
    {
        get
        {
            return ProductType_p;
        }
    }

    public string Name
    {
        get
        {
            return Name_p;
        }
    }

    public string GetPriceAsStringWith99()
    {
        return CommonMethods.GetPriceAsStringWith99(Price);
    }
}
