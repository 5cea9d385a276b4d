/*
 * Covers the store, ad and Chartboost behavior with StoreInventory.marketPays choosing whether a
 * purchase is refused or paid. Each test reads the console output, and Since cuts it down to what
 * was written after a saved length, so each assertion sees only one step's effects. Rebuilding the
 * scene keeps PlayerPrefs and owned items unless they are cleared, so a purchase can be tested as
 * it carries over into a new session.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
    string Since(int length)
    {
        return output.ToString().Substring(length);
    }

    [Fact]
    public void RemovingAdsIsRefusedUnpaidAndWhenPaidTurnsTheAdsOff()
    {
        Assert.Contains("AdMob: banner loaded at Top", output.ToString());
        // While the market answers unpaid, the purchase is refused with a store error, the screen
        // stays on PlayScreen and HideAds stays 0.
        string screen = Program.Command("press RemoveAds");
        Assert.Contains("OnUnexpectedErrorInStore: the market answered unpaid for " + Soomla.StoreAssets.REMOVE_ADS_PRODUCT_ID, output.ToString());
        Assert.StartsWith("screen: PlayScreen\n", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("HideAds"));

        StoreInventory.marketPays = true;
        screen = Program.Command("press RemoveAds");
        Assert.Equal(1, PlayerPrefs.GetInt("HideAds"));
        Assert.Contains("AdMob: banner hidden", output.ToString());
        Assert.StartsWith("screen: OptionScreen\n", screen);
        Assert.DoesNotContain("RestoreButton", screen);

        int length = output.ToString().Length;
        // After a paid removal, a rebuilt scene loads no banner, and a fall shows no Chartboost
        // interstitial.
        Program.Build();
        Open(DoorType.DROP_TO_GROUND);
        Assert.DoesNotContain("AdMob: banner loaded", Since(length));
        Assert.DoesNotContain("Chartboost", Since(length));
    }

    [Fact]
    public void BoughtLivesRetry()
    {
        Open(DoorType.MOVE_UP);
        // An unpaid purchase leaves the player on floor 1, while a paid one retries from floor 0
        // on the gameplay screen.
        Program.Command("press BuyLives");
        Assert.Equal(1, manager.CurrentFloor);

        StoreInventory.marketPays = true;
        string screen = Program.Command("press BuyLives");
        Assert.StartsWith("screen: GamePlayScreen\n", screen);
        Assert.Equal(0, manager.CurrentFloor);
    }

    [Fact]
    public void RestoreTurnsTheAdsOffOnlyWhenRemovingThemWasBought()
    {
        Program.Command("press Restore");
        Assert.Equal(0, PlayerPrefs.GetInt("HideAds"));

        StoreInventory.marketPays = true;
        Program.Command("press RemoveAds");
        // Only PlayerPrefs is cleared, so the owned item survives the rebuild, and Restore sets
        // HideAds back to 1 from it.
        PlayerPrefs.values.Clear();
        Program.Build();
        Program.Command("press Restore");
        Assert.Equal(1, PlayerPrefs.GetInt("HideAds"));
    }

    [Fact]
    public void AnInterstitialFollowsAFallOrAMonsterButNotAMove()
    {
        int length = output.ToString().Length;
        Open(DoorType.DEAD_END);
        Assert.DoesNotContain("interstitial shown", Since(length));

        Open(DoorType.DROP_TO_GROUND);
        // A fall shows an interstitial and then caches the next one at the same location. A
        // DEAD_END door shows none.
        Assert.Contains("Chartboost: interstitial shown at gameover\nChartboost: interstitial cached at gameover", Since(length));
        length = output.ToString().Length;
        Open(DoorType.GAME_OVER);
        Assert.Contains("interstitial shown", Since(length));
    }

    [Fact]
    public void MoreGamesShowsChartboostsPage()
    {
        Program.Command("press MoreGames");
        Assert.Contains("Chartboost: more apps shown", output.ToString());
    }
}
