using UnityEngine;
/// <summary>
/// Anti hack base.
/// This class the behaviour for a var which must be save to PlayerPrefs/InApp settings
/// to treat it as constant so cheaters couldnt find it with cheat engine.
/// 
/// Variables should be change/full the property p_value.
/// Please use concerete classes here as AntiHackInt, not like AntiHackBase<int>
/// </summary>
public abstract class AntiHackBase<T>
{
    public delegate T ParserDelegate(string val);

    /// <summary>
    /// The value is written twice around DELIMITER before encryption. On load the two halves must
    /// match. Example: 42 is stored as Encrypt("42|::AAA::|42").
    /// </summary>
    private const string DELIMITER = "|::AAA::|";
    private string m_key;

    /// <summary>
    /// The value to be modified by the programmer
    /// </summary>
    /// <value>The p_value.</value>
    public abstract T p_value { get; set; }

    /// <summary>
    /// Save the Value to the key.
    /// </summary>
    public abstract void SaveToPrefs();

    /// <summary>
    /// Load the value from the key.
    /// </summary>
    public abstract void LoadFromPrefs();


    /// <summary>
    /// Initializes a new instance of the <see cref="AntiHackBase`1"/> class with no key.
    /// </summary>
    public AntiHackBase()
    {
        // This calls the derived setter. C# runs derived field initializers before base
        // constructors, so derived fields such as dynamicXor are already set here.
        p_value = default(T);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="AntiHackBase`1"/> class
    /// with the given key.
    /// </summary>
    /// <param name="key">Key.</param>
    public AntiHackBase(string key): this()
	{
        m_key = key;
    }


    /// <summary>
    /// Save the value to the given key.
    /// to PlayerPrefs with an aditional anti hack
    /// </summary>
    protected void SaveToDisc()
    {
        // Instances built with the parameterless constructor have no key and cannot be saved or
        // loaded.
        if (m_key == null)
            throw new System.NullReferenceException("Trying to Save prefs with non defined key");

        SimpleAES aes = new SimpleAES();
        string saveValue = aes.Encrypt(p_value + DELIMITER + p_value);
        PlayerPrefs.SetString(m_key, saveValue);
    }

    
    /// <summary>
    /// Loads the value from disc.
    /// </summary>
    /// <param name="ParserFunc">Parser func.</param>
    protected void LoadFromDisc(ParserDelegate ParserFunc)
    {
        if (m_key == null)
            throw new System.NullReferenceException("Trying to load from prefs with non defined key");        
        
        SimpleAES aes = new SimpleAES();
        // The fallback is just two delimiters and marks a key that was never saved. It yields
        // default(T) without decrypting.
        string loadedValue = PlayerPrefs.GetString(m_key, "|::AAA::||::AAA::|");
        if (loadedValue.Equals("|::AAA::||::AAA::|"))
        {
            p_value = default(T);
        }
        else
        {
            string decriptedValue = aes.Decrypt(loadedValue);
            // Decrypt returns null when both ciphers fail. That becomes one empty part, which
            // fails the check below.
            string[] strValues = (decriptedValue ?? string.Empty).Split(new string[] { DELIMITER }, System.StringSplitOptions.None);
            if (strValues.Length < 2 || !strValues[0].Equals(strValues[1]))
            {
                p_value = default(T);
                if (strValues.Length < 2)
                    UnityEngine.Debug.LogError("CHEATER ");
                else
                    UnityEngine.Debug.LogError("CHEATER " + strValues[0] + "::" + strValues[1]);
            }
            else
            {               
                // ParserFunc may throw on text it cannot parse; nothing here catches it.
                p_value = ParserFunc(strValues[0]);
            }
        }
    }
}
