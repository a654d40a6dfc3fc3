/*
 * Drives the screens around a run (death screen, pause, the back key, settings and the store) with
 * taps, touches, drags and key commands, checking what shows and what is saved to the preferences.
 * Screen items are found by name. Item picks the leftmost visible one, Page and Price read the
 * store's texts, and Touch turns a layout rect into touch coordinates. Die ends a run by tilting
 * off the road. Store tests write coins and levels to the preferences before Launch so that the
 * store starts from them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens around a run: death screen buttons, pause, the back key, settings and the store.
/// </summary>
public class ScreenTests : GameTest
{
    /// <summary>
    /// The utility page names in page order; Page returns an index into this array.
    /// </summary>
    static readonly string[] Utilities = { "Magnet", "Trample", "Ghost", "Rocket", "Coin Multiplier" };
    /// <summary>
    /// Bike page names as shown, matched exactly, including the trailing space.
    /// </summary>
    static readonly string[] Bikes = { "Jonny", "Britney ", "Comming Soon" };
    /// <summary>
    /// The upgrade description text; its rect is compared before and after upgrades to check it
    /// stays put.
    /// </summary>
    const string Duration = "Increase duration \n by 3 seconds";

    /// <summary>Rides off the road edge until the death screen shows.</summary>
    static void Die()
    {
        // Full tilt toward +x, checked every 10 frames for up to 600 frames. The tilt is reset so
        // that it does not carry into the next screen.
        Do("tilt 0 -1 0");
        for (int i = 0; i < 60 && !OnScreen("gameoverBg"); i++)
        {
            Frames(10);
        }
        Do("tilt 0 0 0");
        Assert.True(OnScreen("gameoverBg"), Screen());
    }

    static UIScreenItem Item(string name)
    {
        // Items at negative x are off screen, as the store's other pages are, so the leftmost
        // visible item with the name wins, or null.
        return UIToolkit.ScreenItems().Where(i => i.name == name && i.rect.x >= 0).OrderBy(i => i.rect.x).FirstOrDefault();
    }

    /// <summary>Touches the middle of an item on screen (layout y runs down, touch y up).</summary>
    static void Touch(UIScreenItem item, float along = 0.5f)
    {
        // The layout measures y down from the top of an 800-high screen, while touches measure it
        // up. For example, a rect at y 100 and 50 high is touched at 800 - 100 - 25 = 675.
        Do(FormattableString.Invariant($"touch {item.rect.x + item.rect.width * along} {800 - item.rect.y - item.rect.height / 2} 1"));
    }

    /// <summary>The store page in view: the name shown leftmost on screen, -1 for none.</summary>
    static int Page(string[] names)
    {
        UIScreenItem shown = UIToolkit.ScreenItems().Where(i => i.isText && names.Contains(i.name) && i.rect.x >= 0)
            .OrderBy(i => i.rect.x).FirstOrDefault();
        // Returns -1 when no page name is visible.
        return shown == null ? -1 : Array.IndexOf(names, shown.name);
    }

    /// <summary>The price shown on the store page in view (the number on the names' row), or null.</summary>
    static string Price()
    {
        UIScreenItem name = UIToolkit.ScreenItems().Where(i => i.isText && Utilities.Contains(i.name) && i.rect.x >= 0)
            .OrderBy(i => i.rect.x).First();
        // The price is the digits-only text on the same row as the page name, less than 400 to its
        // right. First throws if no utility name is visible.
        UIScreenItem price = UIToolkit.ScreenItems().FirstOrDefault(i => i.isText && i.rect.y == name.rect.y
            && i.rect.x >= 0 && i.rect.x < name.rect.x + 400 && i.name.All(char.IsDigit));
        return price == null ? null : price.name;
    }

    static float Z(int bike)
    {
        // p holds one transform per bike, indexed as in the store.
        return SuperManager.sp.playerManager.players.p[bike].position.z;
    }

    [Fact]
    public void DeathScreenButtonsRestartShowTheMenuWithTheBestAskForFreeCoinsAndOpenTheStore()
    {
        Launch();
        Play();
        Die();
        Do("tap restartButtonNormal");
        Assert.False(OnScreen("gameoverBg"));
        Assert.True(OnScreen("pauseButton"));
        // Restart puts the rider back behind z -10, and the ride then moves forward.
        float start = Rider.myTransform.position.z;
        Assert.True(start < -10, "restart puts the rider back at the start: " + start);
        Frames(60);
        Assert.True(Rider.myTransform.position.z > start + 5);

        Die();
        Do("tap menuButtonNormal");
        // The menu reached from the death screen shows the saved best score, truncated.
        int best = (int)double.Parse(PlayerPrefs.GetString("highestScore", "0"));
        Assert.True(best > 0);
        Assert.True(OnScreen("playButtonSelect"));
        Assert.True(OnScreen(best.ToString()), Screen());
        Assert.False(OnScreen("gameoverBg"));

        Play();
        Die();
        int balance = PlayerPrefs.GetInt("balanceCoins");
        // Free coins calls the Java ad adapter, and its callback adds the coins it is given to the
        // balance.
        Do("tap freecoinsNormal");
        Assert.Contains("java: com.cave.run.a3d.running.game.MyADAdapter.showOffers", Printed);
        // The offer wall's call back, as the Java side sends it.
        MyTapjoyCall.instance.coinsRecivedFromTapjoy("250");
        Assert.Equal(balance + 250, PlayerPrefs.GetInt("balanceCoins"));
        Do("tap storeButtonNormal");
        Assert.True(OnScreen("storebg"));
        Assert.True(OnScreen("utilitiesButtonSelect"));
        Assert.False(OnScreen("gameoverBg"));
    }

    [Fact]
    public void PauseFreezesTheRunAndResumesRestartsOrGoesToTheMenu()
    {
        Launch();
        Play();
        Frames(60);
        Do("tap pauseButton");
        Assert.True(OnScreen("resumeButtonNormal"));
        Assert.False(OnScreen("pauseButton"));
        float z = Rider.myTransform.position.z;
        Frames(60);
        // While paused, the rider does not move.
        Assert.Equal(z, Rider.myTransform.position.z);

        Do("tap resumeButtonNormal");
        Assert.False(OnScreen("resumeButtonNormal"));
        Frames(30);
        Assert.True(Rider.myTransform.position.z > z + 3);
        // Paused and resumed at the same speed, the speedometer shows its band again.
        Do("back");
        Do("back");
        Frames(1);
        Assert.Contains(UIToolkit.ScreenItems(), i => i.name.StartsWith("blink"));

        // Back during a run pauses it; background then foreground pauses it too.
        Do("back");
        Assert.True(OnScreen("resumeButtonNormal"));
        z = Rider.myTransform.position.z;
        Frames(30);
        Assert.Equal(z, Rider.myTransform.position.z);
        // Restart from pause starts a new run from behind z -10.
        Do("tap restartButtonNormal");
        Assert.True(OnScreen("pauseButton"));
        Assert.True(Rider.myTransform.position.z < -10);
        Frames(30);
        Assert.True(Rider.myTransform.position.z > -10);

        Do("background");
        Do("foreground");
        Assert.True(OnScreen("resumeButtonNormal"));
        z = Rider.myTransform.position.z;
        Frames(30);
        Assert.Equal(z, Rider.myTransform.position.z);
        Do("tap menuButtonNormal");
        // The menu button from pause leaves neither the pause nor the resume button on screen.
        Assert.True(OnScreen("playButtonSelect"));
        Assert.False(OnScreen("resumeButtonNormal"));
        Assert.False(OnScreen("pauseButton"));
    }

    [Fact]
    public void BackKeyLeadsToTheMenuAndQuitsFromIt()
    {
        Launch();
        Do("tap settingButtonSelect");
        Do("back");
        Assert.False(OnScreen("settingsBG"));
        Assert.True(OnScreen("playButtonSelect"));

        Do("tap storeButtonSelect");
        Do("back");
        Assert.False(OnScreen("storebg"));
        Assert.True(OnScreen("playButtonSelect"));

        Play();
        Die();
        Do("back");
        Assert.False(OnScreen("gameoverBg"));
        Assert.True(OnScreen("playButtonSelect"));
        // Back on the death screen goes to the menu without quitting; only back on the menu
        // requests a quit.
        Assert.False(Host.QuitRequested);

        Do("back");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SettingsTogglesAndVolumeAreAppliedAndSavedOnLeaving()
    {
        Launch();
        AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
        Do("tap settingButtonSelect");
        // The three toggles are sorted top to bottom. Turning all of them off stops the music, and
        // turning the third back on restarts it.
        UIScreenItem[] toggles = UIToolkit.ScreenItems().Where(i => i.name == "on").OrderBy(i => i.rect.y).ToArray();
        Assert.Equal(3, toggles.Length);
        Assert.True(music.isPlaying);
        foreach (UIScreenItem toggle in toggles)
        {
            Touch(toggle);
        }
        Assert.Equal(3, UIToolkit.ScreenItems().Count(i => i.name == "off"));
        Assert.False(music.isPlaying);
        Touch(toggles[2]);
        Assert.True(music.isPlaying);

        UIScreenItem track = Item("slidebarNormal");
        // A touch a quarter of the way along the track sets the volume to 0.25. The fill is (0.25
        // x 0.85 + 0.1) = 0.3125 of the track's width.
        Touch(track, 0.25f);
        Assert.Equal(0.25f, music.volume, 2);
        Assert.Equal((0.25f * 0.85f + 0.1f) * track.rect.width, Item("slidebarSelect").rect.width, 1);

        Do("tap backNormal");
        Assert.True(OnScreen("playButtonSelect"));
        // The defaults are the opposite of the expected values, so a key that was never saved
        // fails.
        Assert.Equal(0, PlayerPrefs.GetInt("vibration", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("sfx", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("music", 0));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("volume", 0), 2);

        Do("tap settingButtonSelect");
        // Play on the settings screen starts a run straight away.
        Do("tap playNormal");
        Assert.False(OnScreen("settingsBG"));
        Assert.True(OnScreen("pauseButton"));
        Frames(30);
        Assert.True(Rider.myTransform.position.z > -10);
    }

    [Fact]
    public void StoreUpgradesBuysAndEquipsTheBikeThatRidesNext()
    {
        PlayerPrefs.SetInt("balanceCoins", 6500);
        Launch();
        Do("tap storeButtonSelect");
        Assert.True(OnScreen("utilitiesButtonSelect"));
        Assert.True(OnScreen("bikeButtonNormal"));
        Assert.Equal(0, Page(Utilities));
        Rect description = Item(Duration).rect;

        // The magnet upgrade costs 500 of the 6500 coins. The next price is 1000, the bar fills to
        // 0.335, the level becomes 2 and the description stays put.
        Do("tap upgradeNormal");
        Assert.True(OnScreen("6000"));
        Assert.Equal("1000", Price());
        Assert.Equal(0.335f * Item("upgradebar").rect.width, Item("yellow2").rect.width, 1);
        Assert.Equal(2, PlayerPrefs.GetInt("magnetLvl", 0));
        Assert.Equal(description, Item(Duration).rect);

        Do("tap arrowRight");
        Assert.Equal(1, Page(Utilities));
        Do("tap upgradeNormal");
        Assert.Equal(2, PlayerPrefs.GetInt("rockLvl", 0));
        Assert.Equal(description, Item(Duration).rect);
        // A finger moving left turns to the next page, moving right to the one before; a page turn
        // holds swipes off for 0.2 s.
        Frames(15);
        Do("drag 280 280 120 280 5");
        Assert.Equal(2, Page(Utilities));
        Frames(15);
        Do("drag 120 280 280 280 5");
        Assert.Equal(1, Page(Utilities));
        Do("tap arrowLeft");
        Assert.Equal(0, Page(Utilities));

        Do("tap bikeButtonNormal");
        Assert.True(OnScreen("bikeButtonSelect"));
        Assert.True(OnScreen("utilitiesButtonNormal"));
        Assert.Equal(0, Page(Bikes));
        Do("tap arrowRight");
        Assert.Equal(1, Page(Bikes));
        Assert.True(OnScreen("5000"));
        // The second bike costs 5000, leaving 500. Buying it saves "rider2" as "True", and
        // equipping swaps the equip button for the equipped one.
        Do("tap buyButton");
        Assert.False(OnScreen("5000"));
        Assert.Equal(500, PlayerPrefs.GetInt("balanceCoins", 0));
        Assert.Equal("True", PlayerPrefs.GetString("rider2", ""));
        Do("tap equipButton");
        Assert.NotNull(Item("equipedButton"));
        Assert.Null(Item("equipButton"));

        Do("tap utilitiesButtonNormal");
        // The magnet's next upgrade costs 1000, more than the 500 left, so the popup opens. Its
        // free-coins button calls the ad adapter and closes the popup.
        Do("tap upgradeNormal");
        Assert.True(OnScreen("popupScreen"));
        Do("tap popupCross");
        Assert.False(OnScreen("popupScreen"));
        Do("tap upgradeNormal");
        Do("tap getfreecoinsNormal");
        Assert.Contains("java: com.cave.run.a3d.running.game.MyADAdapter.showOffers", Printed);
        Assert.False(OnScreen("popupScreen"));
        Assert.True(OnScreen("500"));

        Do("tap playButtonNormal");
        Assert.True(OnScreen("pauseButton"));
        Frames(60);
        // The next run rides the equipped second bike while the first stays at z -15; the choice
        // is saved as equippedRider 1.
        Assert.True(Z(1) > -5, "the second bike rides: " + Z(1));
        Assert.Equal(-15f, Z(0));
        Assert.Equal(1, PlayerPrefs.GetInt("equippedRider", 0));
    }

    [Fact]
    public void StorePricesFollowTheLevelsAndTooFewCoinsBuyNothing()
    {
        PlayerPrefs.SetInt("magnetLvl", 3);
        PlayerPrefs.SetInt("rockLvl", 2);
        PlayerPrefs.SetInt("ghostLvl", 1);
        PlayerPrefs.SetInt("rocketLvl", 4);
        PlayerPrefs.SetInt("coin2Lvl", 1);
        PlayerPrefs.SetInt("balanceCoins", 3000);
        Launch();
        Do("tap storeButtonSelect");

        // Magnet, level 3: the last price; the upgrade to 4 leaves no price and a full bar.
        Assert.Equal(StoreItems._MagnetPrice[2].ToString(), Price());
        Do("tap upgradeNormal");
        Assert.Null(Price());
        Assert.Equal(Item("upgradebar").rect.width, Item("yellow2").rect.width, 1);
        // The last magnet upgrade leaves 1000 coins, and a further tap costs nothing and opens no
        // popup.
        Assert.True(OnScreen("1000"));
        Do("tap upgradeNormal");
        Assert.True(OnScreen("1000"));
        Assert.False(OnScreen("popupScreen"));

        // Trample, level 2: exactly the price (1000) is too few.
        Do("tap arrowRight");
        Assert.Equal(StoreItems._RockPrice[1].ToString(), Price());
        // A balance equal to the price opens the popup instead of buying.
        Do("tap upgradeNormal");
        Assert.True(OnScreen("popupScreen"));
        Assert.True(OnScreen("1000"));
        Do("tap popupCross");

        // Ghost, level 1: bought, the next price shows.
        Do("tap arrowRight");
        Assert.Equal(StoreItems._GhostPrice[0].ToString(), Price());
        Do("tap upgradeNormal");
        Assert.Equal(StoreItems._GhostPrice[1].ToString(), Price());
        // The ghost upgrade leaves 500 coins.
        Assert.True(OnScreen("500"));

        // Rocket, level 4: no price, a tap changes nothing.
        Do("tap arrowRight");
        Assert.Null(Price());
        Do("tap upgradeNormal");
        Assert.False(OnScreen("popupScreen"));

        // Coin multiplier, level 1: 500 coins are exactly its price.
        Do("tap arrowRight");
        Assert.Equal(StoreItems._Coin2Price[0].ToString(), Price());
        Do("tap upgradeNormal");
        Assert.True(OnScreen("popupScreen"));
        Do("tap popupCross");

        Do("tap backButtonNormal");
        // Of the five upgrades tried, only magnet and ghost went through.
        Assert.Equal(500, PlayerPrefs.GetInt("balanceCoins", 0));
        Assert.Equal(new[] { 4, 2, 2, 4, 1 }, new[] { "magnetLvl", "rockLvl", "ghostLvl", "rocketLvl", "coin2Lvl" }
            .Select(k => PlayerPrefs.GetInt(k, 0)));
    }

    [Fact]
    public void StoreArrowsPageWithinEachTab()
    {
        Launch();
        Do("tap storeButtonSelect");
        Do("tap arrowLeft");
        Assert.Equal(0, Page(Utilities));
        // Utility pages run from 0 to 4 and the arrows stop at either end.
        for (int page = 1; page <= 4; page++)
        {
            Do("tap arrowRight");
            Assert.Equal(page, Page(Utilities));
        }
        Do("tap arrowRight");
        Assert.Equal(4, Page(Utilities));

        Do("tap bikeButtonNormal");
        Assert.Equal(0, Page(Bikes));
        // Bike pages run from 0 to 2 and the arrows stop at either end.
        Do("tap arrowLeft");
        Assert.Equal(0, Page(Bikes));
        Do("tap arrowRight");
        Do("tap arrowRight");
        Assert.Equal(2, Page(Bikes));
        Do("tap arrowRight");
        Assert.Equal(2, Page(Bikes));
        Do("tap arrowLeft");
        Assert.Equal(1, Page(Bikes));

        // Each tab keeps its own page.
        Do("tap utilitiesButtonNormal");
        Assert.Equal(4, Page(Utilities));
    }
}
