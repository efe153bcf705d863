/*
 * Drives the world map's purchase-related screens end to end: berry shops, the item shop,
 * first-purchase offers, coupon entry, the options popup, cloud save and load, and the random ad
 * bubble. Each test starts the map and drives the UI through Do command strings aimed at hierarchy
 * paths. It then checks label text, object activity and state read from manager singletons fetched
 * with Inst. Real-money buttons here only log a "Payment was not made." line, so those tests check
 * price labels, that log line and unchanged balances. Coupon and ad rewards land in the mailbox,
 * which Mails flattens into comparable strings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;
using Xunit;

// Shops, coupons, options and the random ad
public class ShopTests : Game
{
    const string HUD = "UI Root (2D)/Hud (Worldmap)/";
    /// <summary>
    /// POP deliberately leaves the parenthesis open; every path built from it supplies the popup
    /// name and the closing ")" itself, as in POP + "Confirm Item Purchase)".
    /// </summary>
    const string POP = "PWorldMapUIManager/Popup (";
    const string BERRY = POP + "Strawberry Shop)/";
    const string SHOP = POP + "Item Shop)/";
    const string OPT = POP + "App Option)/";
    const string CLOUD = POP + "Cloud Service)/";

    /// <summary>
    /// Evaluated on every access, so no manager instance is held in a field between steps or tests.
    /// </summary>
    static PUserManager User { get { return Inst<PUserManager>(); } }
    static PItemManager Items { get { return Inst<PItemManager>(); } }

    static string[] Mails()
    {
        // Each mailbox entry becomes "rewardType itemType count", e.g. "E_HUNGRY_COUPON Berry 10";
        // Assert.Equal against an array therefore also checks the order in which dic.Values yields
        // the entries.
        return Inst<PMailBoxManager>().dic.Values.Select(m => m.rewardType + " " + m.itemType + " " + m.count).ToArray();
    }

    [Fact]
    public void BerryShopsShowPricesAndAPurchaseAnswersUnpaid()
    {
        StartMap();
        Do("click " + HUD + "Strawberry");
        Assert.Equal("₩3,000", Text(BERRY + "Goods/Button (Berry 30)/Label (Price)"));
        Do("click " + BERRY + "Goods/Button (Berry 30)");
        // The unpaid answer only writes this line; the berry count stays 0 and the Collider is not
        // left active.
        Assert.Contains("Billing: Berry x30 (₩3,000) Payment was not made.", console.ToString());
        Assert.Equal(0, User.Berry);
        Assert.False(Active(BERRY + "Collider"));

        Do("click " + BERRY + "Button (Close)", "click " + HUD + "Shop", "click " + SHOP + "Berry/Goods/Button (Berry 120)");
        Assert.Equal("₩10,000", Text(SHOP + "Berry/Goods/Button (Berry 120)/Label (Price)"));
        Assert.Contains("Billing: Berry x120 (₩10,000) Payment was not made.", console.ToString());
        Assert.Equal(0, User.Berry);
        Assert.False(Active(POP + "Confirm Item Purchase)"));

        // Going offline before reopening the berry shop swaps the goods list for the Need
        // Connection notice.
        Do("click " + SHOP + "Button (Close)", "offline", "click " + HUD + "Strawberry");
        Assert.True(Active(BERRY + "Need Connection"));
        Assert.False(Active(BERRY + "Goods"));
    }

    [Fact]
    public void ItemShopSellsBoostersAndPackagesForBerries()
    {
        StartMap();
        // The debug Berry button brings the balance to 50, so buying Booster-2, whose label reads
        // 6, leaves 44; the item is already granted while the Confirm popup is still open.
        Do("click " + HUD + "TestEditLevel/Button (Berry)", "click " + HUD + "Shop", "click " + SHOP + "Booster/Scroll View/Grid/Booster-2/Button (Add Booster)");
        Assert.Equal("6", Text(SHOP + "Booster/Scroll View/Grid/Booster-2/Button (Add Booster)/Label (Need Berry)"));
        Assert.Equal(44, User.Berry);
        Assert.Equal(1, Items.GetAmount(PItemManager.E_TYPE.MoveInc));
        Assert.True(Active(POP + "Confirm Item Purchase)"));

        // Package-A takes 44 down to 14, so it costs 30, and MoveInc goes from 1 to 4, so it holds
        // 3 MoveInc along with 3 PetDelete.
        Do("click " + POP + "Confirm Item Purchase)/Button (OK)", "click " + SHOP + "Package/Grid/Package-A/Button (Add Package)");
        Assert.Equal(14, User.Berry);
        Assert.Equal(3, Items.GetAmount(PItemManager.E_TYPE.PetDelete));
        Assert.Equal(4, Items.GetAmount(PItemManager.E_TYPE.MoveInc));

        // billing packages answer unpaid: nothing is given
        Do("click " + SHOP + "Package/IAP/Grid/Package-D/Button (Add Package) (IAP)");
        Assert.Equal("₩27,000", Text(SHOP + "Package/IAP/Grid/Package-D/Button (Add Package) (IAP)/Label (Price)"));
        Assert.Contains("Package D (₩27,000) Payment was not made.", console.ToString());
        Assert.Equal(0, Items.GetAmount(PItemManager.E_TYPE.Unicorn));
        Assert.False(Active(SHOP + "Package/IAP/Collider"));
    }

    [Fact]
    public void TooFewBerriesShowTheShortfallAndLeadToTheBerryShop()
    {
        StartMap();
        User.Berry = 20;
        // With 20 berries on hand, Booster-5 reports 4 short and Package-B reports 34 short, both
        // through the localized format strings.
        Do("click " + HUD + "Shop", "click " + SHOP + "Booster/Scroll View/Grid/Booster-5/Button (Add Booster)");
        Assert.Equal(string.Format(Localization.Get("BerryShop_notenough"), 4), Text(POP + "Not Enough Berry)/Label (Need)"));
        Do("close " + POP + "Not Enough Berry)", "click " + SHOP + "Package/Grid/Package-B/Button (Add Package)");
        Assert.Equal(string.Format(Localization.Get("BerryShop_notenough"), 34), Text(POP + "Not Enough Berry)/Label (Need)"));
        Assert.Equal(string.Format(Localization.Get("BerryShop_mine"), 20), Text(POP + "Not Enough Berry)/Label (Mine)"));
        // A shortfall spends nothing and grants nothing.
        Assert.Equal(20, User.Berry);
        Assert.Equal(0, Items.GetAmount(PItemManager.E_TYPE.Unicorn));

        Do("click " + POP + "Not Enough Berry)/Button (Shop)");
        Assert.True(Active(BERRY + "Goods"));
    }

    [Fact]
    public void EachFirstPurchaseOfferSellsOnceThenAllBought()
    {
        StartMap();
        // 41 is exactly what the six offers cost together, so the balance ends at 0 and the last
        // offer grants the Unicorn.
        User.Berry = 41;
        Do("click " + HUD + "Shop");
        for (int i = 0; i < 6; ++i)
        {
            string offer = SHOP + "First/First Purchase Goods/Scroll View/Grid/Booster-" + i;
            // Every purchase opens the confirm popup, which must be closed before the next offer
            // can be clicked.
            Do("click " + offer + "/Button (Add Booster)", "close " + POP + "Confirm Item Purchase)");
            Assert.False(Active(offer));
            Assert.True(Inst<PShopManager>().isAlreadyBuyFirst(i));
        }
        Assert.Equal(0, User.Berry);
        Assert.Equal(1, Items.GetAmount(PItemManager.E_TYPE.Unicorn));
        // Once every offer is bought, the goods group is hidden and Purchase All is shown in its
        // place.
        Assert.True(Active(SHOP + "First/Purchase All"));
        Assert.False(Active(SHOP + "First/First Purchase Goods"));

        // Load re-reads the shop state after the wait, so this proves the bought flags were saved
        // rather than only held in memory.
        Do("wait 1");
        Inst<PShopManager>().Load();
        Assert.True(Inst<PShopManager>().isAlreadyBuyFirst(5));
    }

    [Fact]
    public void ACouponMailsItsRewardsOnceThenIsWrong()
    {
        StartMap();
        Coupon("BERRYHEART");
        // The same code entered again is refused with COUPON_ALREADY_USED, and no second batch of
        // mail arrives.
        Assert.Equal(new[] { "E_HUNGRY_COUPON Berry 10", "E_HUNGRY_COUPON Heart 2" }, Mails());
        Assert.True(Active(POP + "Check MailBox)"));
        Assert.False(Active(POP + "Input Hungry Coupon)"));

        Do("click " + POP + "Check MailBox)/Button (OK)");
        Coupon("BERRYHEART");
        Assert.Equal("COUPON_ALREADY_USED", Text(POP + "Wrong Coupon Number)/Label (Msg)"));
        Assert.Equal(2, Mails().Length);
    }

    [Fact]
    public void CouponQuantityPicksTheRewardsAndServiceErrorsAreShown()
    {
        StartMap();
        // Each code grants its own list of rewards: this one mails 2 entries, and ZOMBIEPARTY adds
        // 9 more for a total of 11.
        Coupon("WELCOME2024");
        Assert.Equal(new[] { "E_HUNGRY_COUPON PetDelete 1", "E_HUNGRY_COUPON ChangePos 1" }, Mails());
        Do("click " + POP + "Check MailBox)/Button (OK)");
        Coupon("ZOMBIEPARTY");
        Assert.Equal(11, Mails().Length);
        Assert.Contains("E_HUNGRY_COUPON Clover 20", Mails());
        Assert.Contains("E_HUNGRY_COUPON Berry 35", Mails());

        Do("click " + POP + "Check MailBox)/Button (OK)");
        // An unknown code and any code tried offline each show a message and mail nothing, so the
        // count stays at 11.
        Coupon("NOSUCHCODE");
        Assert.Equal("COUPON_NO_EXIST", Text(POP + "Wrong Coupon Number)/Label (Msg)"));
        Do("click " + POP + "Wrong Coupon Number)/Button (OK)", "offline");
        Coupon("BERRYHEART");
        Assert.Equal("COUPON_NETWORK_ERROR", Text(POP + "Wrong Coupon Number)/Label (Msg)"));
        Assert.Equal(11, Mails().Length);
    }

    [Fact]
    public void OptionsToggleSoundAndPushShowServicesAndQuit()
    {
        StartMap();
        User.Heart = 3;
        Do("open " + POP + "App Option)");
        Assert.Equal("ver. " + Application.version, Text(OPT + "Label (Version)"));
        // With push on, exactly one notification is scheduled; turning push off clears it, and
        // turning it back on schedules one again.
        Assert.Single(NPBinding.NotificationService.scheduled);

        Do("click " + OPT + "Toggle (Music)", "click " + OPT + "Toggle (Sound)", "click " + OPT + "Toggle (Push)", "wait 1");
        Assert.True(User.bgmMute);
        Assert.True(User.sfxMute);
        // Muting has to reach every AudioSource on the sound manager, not only the saved flags.
        Assert.All(Inst<GSoundManager>().GetComponents<AudioSource>(), a => Assert.True(a.mute));
        Assert.Empty(NPBinding.NotificationService.scheduled);
        Do("click " + OPT + "Toggle (Push)");
        Assert.Single(NPBinding.NotificationService.scheduled);

        Do("click " + OPT + "Button (Achievement)", "click " + OPT + "Button (Leaderboard)", "click " + OPT + "Button (Privacy Policy)");
        Assert.Contains("GameServices: achievements UI", console.ToString());
        Assert.Contains("GameServices: leaderboard UI Leaderboard", console.ToString());
        Assert.Contains("OpenURL: http://www.game-studio.example/privacy-policy", console.ToString());

        // Quit loads the Intro scene; it does not exit the application.
        Do("click " + OPT + "Button (Quit)", "wait 1");
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TogglesAreKept()
    {
        StartMap();
        Do("open " + POP + "App Option)", "click " + OPT + "Toggle (Music)", "click " + OPT + "Toggle (Push)", "wait 1");
        // Load reads back what the toggles saved; Sound was never clicked, so sfxMute stays false.
        User.Load();
        Assert.True(User.bgmMute);
        Assert.False(User.sfxMute);
        Assert.False(User.push);
    }

    [Fact]
    public void CloudSaveThenLoadBringsTheGameBackAndFailsOffline()
    {
        StartMap();
        User.Berry = 50;
        Do("open " + POP + "App Option)", "click " + OPT + "Button (Cloud Save)");
        Assert.Equal(Localization.Get("Cloud_save"), Text(CLOUD + "Label (Msg)"));
        Do("click " + CLOUD + "Success/Button (OK)");

        // 7 is set after the save so that reading 50 after the load shows the cloud copy was
        // restored.
        User.Berry = 7;
        Do("offline", "click " + OPT + "Button (Cloud Load)");
        Assert.True(Active(CLOUD + "Fail/Button (Retry)"));
        // The Fail panel's Retry repeats the load once the connection is back.
        Do("online", "click " + CLOUD + "Fail/Button (Retry)");
        Assert.Equal(Localization.Get("Cloud_load"), Text(CLOUD + "Label (Msg)"));
        Do("click " + CLOUD + "Success/Button (OK)", "wait 1");
        Assert.Equal(50, User.Berry);
        // The HUD label refreshes to match the restored balance, and the popup closes after OK.
        Assert.Equal("[b]50[/b]", Text(HUD + "Strawberry/Label (Count)"));
        Assert.False(Active(POP + "Cloud Service)"));
    }

    [Fact]
    public void RandomAdMailsABerryOncePerReadyAd()
    {
        StartMap();
        Assert.True(Active(HUD + "RandomAds/Bubble"));
        Do("click " + HUD + "RandomAds/Bubble");
        Assert.Equal(new[] { "E_RANDOMADS Berry 1" }, Mails());
        Assert.True(Active(POP + "Random Ads Reward)"));
        Assert.False(Active(HUD + "RandomAds/Bubble"));
        Assert.False(Active(HUD + "Loading"));

        // Calling GetBerry directly after the ad has been used adds nothing, so the mailbox still
        // holds a single entry.
        Do("call " + HUD + "RandomAds GetBerry");
        Assert.Single(Mails());
    }
}
