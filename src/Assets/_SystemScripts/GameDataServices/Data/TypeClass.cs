/// <summary>
/// Tags how a stored value is represented: primitive, PlayerDataSerializable or JSONArray.
/// </summary>
public enum TypeClass
{
    Primitive,
    PlayerDataSerializable,
    JSONArray
}
