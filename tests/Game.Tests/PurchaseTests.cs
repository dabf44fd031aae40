using Prime31;
using Xunit;

namespace Game.Tests
{
    /// <summary>The shop's purchases through the billing stand-in and the server's orders.</summary>
    public class PurchaseTests
    {
        [Fact]
        public void ACoinPackMarkedPaidAddsItsCoinsAndFreesTheShop()
        {
            using (GameRun run = new GameRun())
            {
                ServerDataTests.LogIn(run);
                long coins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                // The store has answered, at login, for the products the shop sells.
                Assert.Contains("coin_4000", GoogleAndAppStroeSDKBinding.PriceDic.Keys);
                run.Do("press MainRightTopUI.OnPressCoinsPanel", "wait 2");
                GoogleIAB.MarkPaidForTest("coin_4000");
                run.Do("press GoldComponentUIScript0.OnPressBuyHandler", "wait 5");
                Assert.Equal(coins + 4000, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
                Assert.False(ShopUI.IsBuying);
                Assert.Empty(GoogleIABEventListener.Purchases);
            }
        }

        [Fact]
        public void ACancelledPurchaseLetsTheNextOneThrough()
        {
            using (GameRun run = new GameRun())
            {
                ServerDataTests.LogIn(run);
                long coins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                // The shop opens on its gift cards; the player looks at the coin packs first.
                run.Do("press MainRightBottomUI.OnPressShopPanel", "wait 3", "press ShopUI.OnPressGoldHandler", "wait 1",
                    "press ShopUI.OnPressGiftHanlder", "wait 1", "click ShopGiftComponentUI1/BuyBtn", "wait 3");
                Assert.Equal(coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
                // The same card's button again, this time paid: its pack has 150,000 coins.
                GoogleIAB.MarkPaidForTest("gift_pack_2");
                run.Do("click ShopGiftComponentUI1/BuyBtn", "wait 5");
                Assert.Equal(coins + 150000, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
            }
        }
    }
}
