// How a player data value is stored (PlayerDataUtilities.GetTypeClass).
public enum TypeClass
{
    Primitive,
    PlayerDataSerializable,
    JSONArray
}
