/// <summary>
/// Trade ids of the quick-pay offers (GameConfig.PayEventMap: 破产钻石/金币 packs).
/// </summary>
public class ShopItemTemplate
{
    public enum QuickShopID
    {
        FishCoin4 = 31,     //破产钻石50元
        FishingCoin0 = 32,  //破产金币50元
        CoinPackage1 = 37,  //破产钻石8元
        CoinPackage2 = 38,  //破产金币8元
    }

    public enum WebShopID
    {
        FishCoin4 = 39,     //破产钻石108元
        FishingCoin0 = 40,  //破产金币108元
    }
}
