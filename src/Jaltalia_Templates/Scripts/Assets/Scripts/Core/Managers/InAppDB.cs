/*
 * ScriptableObject that holds the product entries and looks them up in either direction, by enum
 * product or by store product ID, returning the first match in list order. GetInAppInfo returns
 * null for an unknown product, while GetProductID and GetProductByID throw instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppDB : ScriptableObject
{  
    [SerializeField] private List<InAppInfo> InAppInfos_p;


    public List<InAppInfo> InAppInfos
    {
        get
        {
            return InAppInfos_p;
        }
    }

    public InAppInfo GetInAppInfo(InAppProduct product)
    {
        return InAppInfos.Find(x => x.Product == product);
    }

    public string GetProductID(InAppProduct product)
    {
        var info = InAppInfos.Find(x => x.Product == product);
        if (info != null)
        {
            return info.ProductID;
        }

        throw new Exception("No product info for product: " + product);
    }

    public InAppProduct GetProductByID(string productID)
    {
        var info = InAppInfos.Find(x => x.ProductID == productID);
        if (info != null)
        {
            return info.Product;
        }

        throw new Exception("No product info for product id: " + productID);
    }
}
