/// <summary>
/// Grade of a bubble as shown in the UI, including Miss.
/// </summary>
public enum BubbleQualityUI
{
    Good,
    Perfect,
    Highscore,
    Miss
}
