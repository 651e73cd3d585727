// The in-app products of the store. Saved as int (CloudData.IAppsBought, InAppDB's Product_p), so the order stays.
public enum InAppProduct
{
    NoAds,
    Vip,
    SmallCoinsPack,
    MediumCoinsPack,
    BigCoinsPack,
}
