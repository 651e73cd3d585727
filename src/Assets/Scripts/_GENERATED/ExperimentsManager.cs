/*
 * Exposes user properties through a singleton; each call returns a new, empty dictionary.
 */
using System.Collections.Generic;

using StoreProducts;
using UnityEngine.Purchasing;


public class ExperimentsManager : Singleton<ExperimentsManager> 
{	
    public Dictionary<string, object> GetUserProperites(){
        var userProperties = new Dictionary<string, object>();

        return userProperties;
    }
}
