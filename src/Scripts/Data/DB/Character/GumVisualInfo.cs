/*
 * A serializable per-gum visual record edited in the inspector. It holds the gum's enum ID, icon,
 * display name, and the colours used for the gum and its stats header. GumID exposes the enum as
 * an int, so lookups elsewhere compare gums by number.
 */
using System;
using UnityEngine;

[Serializable]
public class GumVisualInfo
{
    /// <summary>
    /// Casting the enum gives its explicit value; for example, Gums.Cola becomes 21.
    /// </summary>
    public int GumID => (int)gumID;
    public Sprite Icon => icon;
    public string Name => name;
    public Color GumColor => gumColor;
    public Color StatsHeaderRColor => rColor;
    public Color StatsHeaderGColor => gColor;
    public Color GumNameColor => gumNameColor;

    [SerializeField] private Gums gumID;
    [SerializeField] private Sprite icon;
    [SerializeField] private string name;
    /// <summary>
    /// These defaults apply to entries newly created in the inspector.
    /// </summary>
    [SerializeField] private Color gumColor = Color.white;

    /// <summary>
    /// Groups the following colour fields under one heading in the inspector.
    /// </summary>
    [Header("Gum Stats Header")]
    [SerializeField] private Color rColor = Color.red;
    [SerializeField] private Color gColor = Color.green;
    [SerializeField] private Color gumNameColor = Color.white;

    /// <summary>
    /// Unity stores enum fields by their numeric value, and lookups compare these numbers as ints.
    /// Changing an existing member's number therefore changes which gum saved data refers to.
    /// </summary>
    public enum Gums
    {
        DoubleFruit = 0,
        McDucky = 1,
        SourYum = 2,
        Boomers = 3,
        FreshApple = 4,
        CherryLove = 5,
        RocketFuel = 6,
        PowerX = 7,
        BlowOut = 8,
        DoubleBlast = 9,
        ProteinGum = 10,
        Sugarfree = 11,
        JuicyPop = 12,
        BubbleRocks = 13,
        LooseJuice = 14,
        RockBlock = 15,
        SweetSugar = 16,
        CandyLove = 17,
        LeBubble = 18,
        BlowRoyale = 19,
        YummyGummy = 20,
        Cola = 21,
        ChefsSpecial = 22,
        Star3 = 23,
        Turboss = 24,
        ChewChew = 25,
        Calculoops = 26,
        BBubble = 27,
        SweetBreak = 28,
        ChillAndBlow = 29,
        RapidStrike = 30,
        SweetPunch = 31,
        ThunderPop = 32,
        UltraBlow = 33,
        Shocker = 34,
        GoldenRock = 35,
        iCool = 36,
        Wfresh = 37,
        FreshBlast = 38,
        ColdPop = 39,
        Freeezy = 40,
        CrystalBlue = 41,
        SandyPop = 42,
        HotBalloons = 43,
        Coconut = 44,
        ShinyBriny = 45,
        Wavecatchers = 46,
        Oceanbreeze = 47
    }
}
