/// <summary>
/// Names of the character's four animation states.
/// </summary>
public enum CharacterAnimations
{
    IdleMenu,
    IdleGameplay,
    Fail,
    Blow
}
