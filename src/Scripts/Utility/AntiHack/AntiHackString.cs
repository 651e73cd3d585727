/*
 * Applies the same two-copy check to strings. CalcXor XORs each char with the bytes of a key: once
 * with a fixed key and once with a per-instance random key. The getter returns the text only if
 * both copies decode to the same string. Null is stored as null, and loading uses ReturnString as
 * an identity parser for the base class.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// Anti hack string.
/// Concrete for a String value
/// </summary>
public class AntiHackString : AntiHackBase<string>
{
    private const int XOR_KEY = 1532713819;
#pragma warning disable 414
    private const string UNIQUE_DELIMITER = "384W907";
#pragma warning restore 414
    private string strValue;
    /// <summary>
    /// Per-instance and never saved, so the saved form depends only on the decoded value.
    /// </summary>
    private int dynamicXor = new System.Random().Next();

    public AntiHackString() : base() { }

    public AntiHackString(string key) : base(key) { }


    public override string p_value
    {
        get
        {
            if (strValue == null)
            {
                Debug.LogWarning("returned null ,1");
                return null;
            }

            // StringSplitOptions.None keeps empty parts, so an empty string, stored as "" +
            // delimiter + "", splits into two empties and decodes back to "".
            string[] values = strValue.Split(new string[] { UNIQUE_DELIMITER }, System.StringSplitOptions.None);
            if (values.Length != 2)
            {
                Debug.LogWarning("returned null ,2");
                return null;
            }


            string val1 = CalcXor(values[0], XOR_KEY);
            string val2 = CalcXor(values[1], dynamicXor);

            if (val1.Equals(val2))
            {
                return val1;
            }
            else
            {
                Debug.LogWarning("returned null ,3");
                return null;
            }
        }
        set
        {
            if (value == null)
            {
                // Null is kept as null rather than encoded; the getter's null check then returns
                // it unchanged.
                strValue = null;
            }
            else
            {
                string val1 = CalcXor(value, XOR_KEY);
                string val2 = CalcXor(value, dynamicXor);

                strValue = "" + val1 + UNIQUE_DELIMITER + val2;
            }
        }
    }

    public override void SaveToPrefs()
    {
        SaveToDisc();
    }


    public override void LoadFromPrefs()
    {
        // LoadFromDisc requires a ParserDelegate, and for strings the stored text needs no
        // conversion.
        LoadFromDisc(ReturnString);
    }

    /// <summary>
    /// Utility function to use in LoadFromDisc
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="str">String.</param>
    public string ReturnString(string str)
    {
        return str;
    }

    /// <summary>
    /// Calc xor.
    /// Util function to cal xor to a string.
    /// </summary>
    /// <returns>The xor.</returns>
    /// <param name="str">String to xor</param>
    /// <param name="xorVal">Xor value</param>
    public string CalcXor(string str, int xorVal)
    {
        // XOR undoes itself, so the same call both encodes and decodes with the same key.
        char[] charArray = str.ToCharArray();
        char[] charArray2 = new char[str.Length];
        byte[] bytes = System.BitConverter.GetBytes(xorVal);
        for (int i = 0; i < charArray.Length; i++)
        {
            // Character i uses key byte i % 4 of BitConverter.GetBytes: with four key bytes,
            // character 5 uses byte 1. Only each char's low 8 bits change.
            charArray2[i] = (char)(charArray[i] ^ bytes[i % bytes.Length]);
        }
        return new string(charArray2);
    }

}
