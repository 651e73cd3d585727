/// <summary>
/// Grade of a blown bubble, with None for no grade.
/// </summary>
public enum BubbleQuality
{
    None,
    TooSmall,
    TooBig,
    Perfect,
    Normal
}
