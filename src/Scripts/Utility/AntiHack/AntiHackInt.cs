/*
 * Holds an int in memory only as two encoded copies: one XORed with a fixed key and one with a
 * random per-instance key, joined by a delimiter. The getter returns the value only if both copies
 * decode to the same number, and returns 0 otherwise. Saving and loading go through the base
 * class, with int.Parse as the parser.
 */
using UnityEngine;

/// <summary>
/// Anti hack int.
/// Concrete for a transactions (int)
/// </summary>
public class AntiHackInt : AntiHackBase<int>
{
    private const int XOR_KEY = 1532713819;
    private const string UNIQUE_DELIMITER = "384W907";

    private string m_strValue;
    /// <summary>
    /// Random for each instance; it is never saved, because SaveToDisc stores the decoded p_value
    /// and loading re-encodes it with this instance's key.
    /// </summary>
    private int dynamicXor = new System.Random().Next();

    private static ParserDelegate hp;

    /// <summary>
    /// Initializes a new instance of the <see cref="AntiHackInt"/> class.
    /// </summary>
    public AntiHackInt() : base() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="AntiHackInt"/> class.
    /// </summary>
    /// <param name="key">Key.</param>
    public AntiHackInt(string key): base(key) { }


	public override int p_value
	{
		get
		{
            if (m_strValue == null)
            {
                Debug.LogWarning("returned 0,1");
                return 0;
            }

            string[] values = m_strValue.Split(new string[] { UNIQUE_DELIMITER }, System.StringSplitOptions.RemoveEmptyEntries);
            if (values.Length != 2)
            {
                Debug.LogWarning("returned 0,31");
                return 0;
            }


            int val1 = int.Parse(values[0]);
            int val2 = int.Parse(values[1]);


            val1 ^= XOR_KEY;
            val2 ^= dynamicXor;

            // If either stored copy has been changed, the two decoded values differ and the getter
            // returns 0.
            if (val1 == val2)
            {
                return val1;
            }
            else
            {
                Debug.LogWarning("returned 0,2");
                return 0;
            }
                
        }
		set
		{
            int val1 = value ^ XOR_KEY;
            int val2 = value ^ dynamicXor;

            // Setting 5 stores (5 ^ XOR_KEY) + delimiter + (5 ^ dynamicXor) as decimal text.
            m_strValue = "" + val1 + UNIQUE_DELIMITER + val2;
		}
	}
		

    public override void SaveToPrefs()
    {
        SaveToDisc();
    }
    

    public override void LoadFromPrefs()
    {
        LoadFromDisc(int.Parse);
    }
}
