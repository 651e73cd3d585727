/// <summary>
/// Purchasable in-app products: no ads, Vip and three sizes of coin pack.
/// </summary>
public enum InAppProduct
{
    NoAds,
    Vip,
    SmallCoinsPack,
    MediumCoinsPack,
    BigCoinsPack,
}
