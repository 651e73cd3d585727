/// <summary>
/// Where a value lies relative to a gum's range: below it, inside it or above it.
/// </summary>
public enum ValueInGumRange
{
    TooSmall,
    Inside,
    TooBig
}
