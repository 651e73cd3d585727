/*
 * Holds the running totals of one game: score, counted balloons, combo, coins and perfects, and a
 * list with one MiniGameplayState per attempted balloon. GameplayController creates it in
 * StartGame; ScoreCounter updates it through the mutators; GumController reads the last mini-game
 * state. The continue and high-score flags are one-way: once set, they stay true for the rest of
 * the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayState
{
    private int balloons;

    private int score;
    /// <summary>
    /// Combo starts at 1 and acts as a multiplier: a perfect adds Points × Combo on top of Points.
    /// </summary>
    private int combo;
    private int coins;

    /// <summary>
    /// Starts at 0 and is only raised by AddCombo, so it stays 0 for a game without perfects.
    /// </summary>
    private int longestCombo;

    private int perfects;

    private int lastMiniScore;

    /// <summary>
    /// Grows by one entry per mini-game, including failed and interrupted attempts, so its length
    /// is not the balloon count.
    /// </summary>
    private List<MiniGameplayState> miniGameplayStates;

    private bool wasContinueOpened;
    private bool wasContinueUsed;

    private bool wasNewHighScore;

    public GameplayState()
    {
        balloons    = 0;
        score       = 0;
        combo       = 1;
        coins       = 0;
        longestCombo = 0;
        
        lastMiniScore = 0;

        miniGameplayStates = new List<MiniGameplayState>();

        wasContinueOpened = false;
        wasContinueUsed = false;

        wasNewHighScore = false;
    }

    public int Balloons
    {
        get
        {
            return balloons;
        }
    }

    public int Score
    {
        get
        {
            return score;
        }
    }

    public int Combo
    {
        get
        {
            return combo;
        }
    }

    public int LongestCombo
    {
        get
        {
            return longestCombo;
        }
    }

    public int Perfects
    {
        get
        {
            return perfects;
        }
    }

    public int Coins
    {
        get
        {
            return coins;
        }
    }

    public List<MiniGameplayState> MiniGameplayStates
    {
        get
        {
            return miniGameplayStates;
        }
    }

    /// <summary>
    /// The last appended entry is the mini-game in play; it is null before the first
    /// GenerateNewMiniGameplayState.
    /// </summary>
    public MiniGameplayState CurrentMiniGameplayState
    {
        get
        {
            if (miniGameplayStates == null || miniGameplayStates.Count == 0)
            {
                return null;
            }

            return miniGameplayStates.Last();
        }
    }

    public bool WasContinueOpened
    {
        get
        {
            return wasContinueOpened;
        }
    }

    public bool WasContinueUsed
    {
        get
        {
            return wasContinueUsed;
        }
    }

    public bool WasNewHighScore
    {
        get
        {
            return wasNewHighScore;
        }
    }

    /// <summary>
    /// Balloons counts only attempts that scored; a zero mini-score still overwrites lastMiniScore.
    /// </summary>
    public void AddScore(int miniScore)
    {
        score += miniScore;

        lastMiniScore = miniScore;

        if (miniScore > 0)
        {
            balloons++;
        }
    }

    /// <summary>
    /// Replaces the score with the value from CommonMethods.FilterScoreWithMaxRanges, using the
    /// best points multiplier among bought gums and the limits 300 and 500.
    /// </summary>
    public void FilterScore()
    {
        score = CommonMethods.FilterScoreWithMaxRanges(score, StoredDataHelper.GetBestPointsMultiplierInBoughtGums(), 300, 500);
    }

    /// <summary>
    /// Each call is one perfect. Example: Combo 1 → 2 on the first perfect, and longestCombo
    /// becomes 2.
    /// </summary>
    public void AddCombo()
    {
        combo++;

        if (combo > longestCombo)
        {
            longestCombo = combo;
        }

        perfects++;
    }

    public void DecreaseCombo()
    {
        combo = 1;
    }

    public void AddCoins(int cash)
    {
        coins += cash;
        SoundManager.Instance.PlayCoinEarned(0f);
    }

    /// <summary>
    /// Doubles the coins collected so far, so it must run after all coins for the game have been
    /// added.
    /// </summary>
    public void AddVipBonus()
    {
        coins *= 2;
    }

    public void GenerateNewMiniGameplayState(Scenario scenario)
    {
        miniGameplayStates.Add(new MiniGameplayState(scenario));
    }

    public void SetWasContinueOpened()
    {
        wasContinueOpened = true;
    }

    public void SetWasContinueUsed()
    {
        wasContinueUsed = true;
    }

    public void SetWasNewHighScore()
    {
        wasNewHighScore = true;
    }
}
