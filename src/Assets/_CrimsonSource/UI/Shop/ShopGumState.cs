/// <summary>
/// Display state of a shop gum. Selected is only assigned to a bought gum.
/// </summary>
public enum ShopGumState
{
    Locked,
    Unlocked,
    Selected
}
