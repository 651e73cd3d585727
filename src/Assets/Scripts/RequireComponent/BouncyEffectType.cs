/// <summary>
/// Selects one of four bouncy effect variants.
/// </summary>
public enum BouncyEffectType
{
    Good,
    Perfect,
    Highscore,
    Title
}
