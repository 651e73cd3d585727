/*
 * Classifies a type for the player data serializers and converts values between types. Primitive
 * types and string count as Primitive, PlayerDataSerializable and its subclasses as
 * PlayerDataSerializable, and JSONArray as itself. Anything else, such as DateTime, decimal or an
 * enum, logs an error and throws. ChangeType wraps Convert.ChangeType, e.g. "42" to int gives 42.
 */
using System;
using UnityEngine;


public class PlayerDataUtilities {

    #region Public methods
    public static TypeClass GetTypeClass<T> () {
        if(typeof(T).IsPrimitive || typeof(T) == typeof(string)) {
            return TypeClass.Primitive;
        }
        else if(typeof(T).IsSubclassOf(typeof(PlayerDataSerializable)) || typeof(T) == typeof(PlayerDataSerializable)) {
            return TypeClass.PlayerDataSerializable;
        }
        else if(typeof(T) == typeof(SimpleJSON.JSONArray)) {
            return TypeClass.JSONArray;
        }
        else {
            Debug.LogError("Only primitives and PlayerDataSerializable subclasses supported!, T was " + typeof(T));
            throw new Exception("Only primitives and PlayerDataSerializable subclasses supported!, T was " + typeof(T));
        }
    }
    public static T ChangeType<T> (object obj) {
        return (T) Convert.ChangeType(obj, typeof(T));
    }

    #endregion
}
