/// <summary>
/// Implemented by anything that can report an integer character ID.
/// </summary>
public interface CharacterIDProvider
{
    int GetCharacterID();
}
