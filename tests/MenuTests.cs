/*
 * Drives the main menu through button presses and checks which panels show, what is stored in
 * prefs and what the stubs print. No start happens in the constructor: each test writes prefs or
 * save data first and then calls Host.Start. Later starts in the same test keep those prefs,
 * because only the HostTest constructor clears them. Output checks search the captured console
 * text, where ads, billing, links, analytics and sounds each print a line.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    /// <summary>
    /// A name that Find cannot return counts as not on screen.
    /// </summary>
    private static bool Shown(string name)
    {
        return Find(name) != null;
    }

    [Fact]
    public void M1_MenuOpensOnFirstStartAndOnEachReturnFromTheGame()
    {
        Host.Start(false);
        // With no saved theme, the first start stores theme_1.
        Assert.Equal("theme_1", PlayerPrefs.GetString("theme"));
        Assert.True(Shown("Main") && !Shown("ThemeSelect") && !Shown("LevelSelect") && !Shown("Store"));
        Assert.True(Get<AudioSource>("MainMenu").isPlaying);
        Assert.Contains("ads: banner shown", output.ToString());
        Assert.False(UIManager.instance.inputLocked);

        // fromGame chooses the panel the menu returns to. A value of 2 opens theme select, 3 opens
        // the store and 1 opens the level panel of the last level played.
        PlayerPrefs.SetInt("fromGame", 2);
        Host.Start(false);
        Assert.True(Shown("ThemeSelect") && Shown("Chapter1") && !Shown("Main"));

        PlayerPrefs.SetInt("fromGame", 3);
        Host.Start(false);
        Assert.True(Shown("Store") && !Shown("Main"));

        PlayerPrefs.SetString("theme", "theme_2");
        // ltli is a global level index. 60 + 45 is index 45 of theme 2, and at 20 levels a panel,
        // 45 falls on the third panel, which covers 40 to 59.
        PlayerPrefs.SetInt("ltli", 60 + 45);
        PlayerPrefs.SetInt("fromGame", 1);
        Host.Start(false);
        Assert.True(Shown("Levels3") && !Shown("Levels1") && !Shown("Main"));
        Assert.Equal("current", Get<PackedSprite>("Page3").playingAnim);
        Assert.Equal("theme_2", MainMenu.theme);
        // The return flag is cleared once it has been read, so a later start without setting it
        // opens the main panel.
        Assert.Equal(0, PlayerPrefs.GetInt("fromGame"));

        // An index of 25 lies in the range 20 to 39, which is the second panel.
        PlayerPrefs.SetInt("ltli", 25);
        PlayerPrefs.SetInt("fromGame", 1);
        Host.Start(false);
        Assert.True(Shown("Levels2"));

        // With pmusic at 0, the menu track stays silent and the sound toggle shows state 1.
        PlayerPrefs.SetInt("pmusic", 0);
        Host.Start(false);
        Assert.True(Shown("Main"));
        Assert.False(Get<AudioSource>("MainMenu").isPlaying);
        Assert.Equal(1, Get<UIStateToggleBtn>("Sound").StateNum);
    }

    [Fact]
    public void M2_ThemeSelectShowsTotalsOrTheStarsNeeded()
    {
        // Save data is written before the start, so the theme select reads it when it is built.
        SavePlayerData.SetInt("t1stars", 20);
        SavePlayerData.SetInt("t2stars", 10);
        SavePlayerData.SetInt("t2total", 4321);
        Host.Start(false);
        Do("press Play");
        Assert.True(Shown("ThemeSelect") && Shown("Chapter1") && !Shown("Chapter2") && !Shown("Main"));
        // The selected chapter tab sits at y 9, and the others sit one lower at 8.
        Assert.Equal(9, Find("Chapter1Tab").transform.position.y);
        Assert.Equal(8, Find("Chapter2Tab").transform.position.y);
        Assert.Equal("4321", Text("Theme2Score"));
        // Stars show as earned over the theme maximum: 60 levels at 3 stars each gives 180.
        Assert.Equal("10/180", Text("Theme2Stars"));
        Assert.True(Get<UIButton>("Theme2").controlIsEnabled);
        Assert.False(Get<UIButton>("Theme3").controlIsEnabled);
        // A locked theme shows the stars it needs, 60 here, in place of its score, with "to
        // unlock" under it.
        Assert.Equal("60", Text("Theme3Score"));
        Assert.Equal("to unlock", Text("Theme3Stars"));
        // Needed counts are also stored in prefs as t plus the theme plus needed. Chapters past
        // the first add their number, as in t2needed3 below.
        Assert.Equal(90, PlayerPrefs.GetInt("t4needed"));

        Do("press Chapter3Tab");
        Assert.True(Shown("Chapter3") && !Shown("Chapter1"));
        Assert.Equal(9, Find("Chapter3Tab").transform.position.y);
        Assert.Equal(8, Find("Chapter1Tab").transform.position.y);
        Assert.False(Get<UIButton>("Theme2Chapter3").controlIsEnabled);
        Assert.Equal(30, PlayerPrefs.GetInt("t2needed3"));
    }

    [Fact]
    public void M3_PickingThemeAndChapterShowsItsLevelsLockedByTheUnlockCount()
    {
        SavePlayerData.SetInt("t1stars2", 90);
        SavePlayerData.SetInt("thm2unlock2", 3);
        // 1 + 60 + 240 is the global index of Level2 in theme 2, chapter 2: index 1, plus 60 for
        // the second theme, plus 240 for the second chapter.
        SavePlayerData.SetInt("lvstars" + (1 + 60 + 240), 2);
        // The remembered page for theme_2, chapter 2 is set to 1, so the level list opens on its
        // first panel.
        PlayerPrefs.SetInt("thmpaneltheme_22", 1);
        Host.Start(false);
        Do("press Play", "press Chapter2Tab", "press Theme2Chapter2");
        Assert.Equal("2", PlayerPrefs.GetString("chapter"));
        Assert.Equal("theme_2", PlayerPrefs.GetString("theme"));
        // Picking a theme and chapter also stores the leaderboard id for that pair, checked for
        // more pairs in the loop below.
        Assert.Equal("666646", PlayerPrefs.GetString("gcleaderboard"));
        Assert.True(Shown("Levels1") && !Shown("ThemeSelect"));
        // An unlock count of 3 enables buttons up to Level4. Level5 is disabled and its number is
        // hidden.
        Assert.True(Get<UIButton>("Level4").controlIsEnabled);
        Assert.False(Get<UIButton>("Level5").controlIsEnabled);
        Assert.True(Get<SpriteText>("Level5Number").hidden);
        MainMenuStar stars = Find("Level2").GetComponentInChildren<MainMenuStar>();
        // The 2 stars saved for that level light two of its three stars.
        Assert.Equal("star", stars.star2.playingAnim);
        Assert.Equal("nostar", stars.star3.playingAnim);

        string[][] boards =
        {
            new[] { "Theme1", "655584" }, new[] { "Theme3Chapter3", "938456" }, new[] { "Theme4Chapter2", "715627" },
            new[] { "Theme4Chapter3", "938466" }
        };
        // These totals take effect at the next start, which each pass of the loop performs.
        SavePlayerData.SetInt("t1stars", 90);
        SavePlayerData.SetInt("t1stars3", 90);
        foreach (string[] board in boards)
        {
            Host.Start(false);
            // A name longer than six characters has the form ThemeNChapterM, and its character at
            // index 13 is the chapter digit. So Theme3Chapter3 presses Chapter3Tab, while Theme1
            // falls back to Chapter1Tab.
            Do("press Play", "press Chapter" + (board[0].Length > 6 ? board[0].Substring(13) : "1") + "Tab", "press " + board[0]);
            Assert.Equal(board[1], PlayerPrefs.GetString("gcleaderboard"));
        }
    }

    [Fact]
    public void M4_PagingRemembersThePanelPerThemeAndChapter()
    {
        Host.Start(false);
        Do("press Play", "press Theme1");
        // The first panel has no left arrow, and the last panel has no right arrow.
        Assert.False(Shown("LevelLeft"));
        Do("press LevelRight");
        Assert.True(Shown("Levels2") && !Shown("Levels1") && Shown("LevelLeft"));
        Assert.Equal("current", Get<PackedSprite>("Page2").playingAnim);
        Assert.Equal("off", Get<PackedSprite>("Page1").playingAnim);
        Do("press LevelRight");
        Assert.True(Shown("Levels3") && !Shown("LevelRight"));
        // The page is stored under thmpanel plus the theme name. Chapter 1 adds no suffix to the
        // key.
        Assert.Equal(3, PlayerPrefs.GetInt("thmpaneltheme_1"));
        Do("press LevelLeft");
        Assert.True(Shown("Levels2") && Shown("LevelRight"));
        Do("press LevelBack", "press Theme1");
        // Going back and reopening the same theme returns to the remembered page.
        Assert.True(Shown("Levels2"));
        Do("press LevelBack", "press Chapter2Tab", "press Theme1Chapter2");
        // Chapter 2 keeps its own page key, which is still unset, so it opens on the first panel.
        Assert.True(Shown("Levels1"));
    }

    [Fact]
    public void M5_LevelButtonStartsItsLevelByGlobalIndex()
    {
        Host.Start(false);
        // Level2 is locked on a fresh save, so pressing it leaves the menu scene loaded.
        Do("press Play", "press Chapter2Tab", "press Theme1Chapter2", "press Level2");
        Assert.Equal("MainMenu", Engine.loadedLevel);
        // The level index stored is 240, the first level of chapter 2 of theme 1. The menu music
        // stops and input stays locked while the loading screen shows.
        Get<UIButton>("Level1").Press();
        Assert.Equal(240, PlayerPrefs.GetInt("ltli"));
        Assert.Equal("Levels/0", PlayerPrefs.GetString("ltl"));
        Assert.False(Get<AudioSource>("MainMenu").isPlaying);
        Assert.True(Shown("Loading(Clone)"));
        Assert.True(UIManager.instance.inputLocked);
        // The level scene replaces the menu on the next frame.
        Engine.Frame();
        Assert.Equal("LevelScene", Engine.loadedLevel);
        Assert.True(Shown("Zombie") && Shown("Magnet"));

        SavePlayerData.SetInt("t1stars3", 60);
        SavePlayerData.SetInt("thm3unlock3", 5);
        // After a start with true, the load goes to LevelSceneSmall. The test registers a builder
        // for that scene which makes only a named object.
        Host.Start(true);
        Do("press Play", "press Chapter3Tab", "press Theme3Chapter3", "press Level6");
        // Level6 is index 5, theme 3 adds 2 × 60 and chapter 3 adds 2 × 240, giving 605.
        Assert.Equal(5 + 120 + 480, PlayerPrefs.GetInt("ltli"));
        Assert.Equal("Levels/2", PlayerPrefs.GetString("ltl"));
        Engine.scenes["LevelSceneSmall"] = () => new GameObject("SmallLevel");
        Do("wait 0.1");
        Assert.Equal("LevelSceneSmall", Engine.loadedLevel);
    }

    [Fact]
    public void M6_BackKeyStepsBackOnePanel()
    {
        Host.Start(false);
        Do("back");
        Assert.True(Shown("Main"));
        // Each back press steps back one panel: from level select to theme select, then from theme
        // select to main.
        Do("press Play", "press Theme1", "back");
        Assert.True(Shown("ThemeSelect") && !Shown("LevelSelect"));
        Do("back");
        Assert.True(Shown("Main") && !Shown("ThemeSelect"));
    }

    [Fact]
    public void M7_SoundToggleIsSavedAndKeptOnRestart()
    {
        Host.Start(false);
        // The one sound toggle stops the music, turns off sound effects and saves pmusic as 0.
        Do("press Sound");
        Assert.False(Get<AudioSource>("MainMenu").isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("pmusic"));
        Assert.False(SoundManager.SoundFX());
        // A restart reads pmusic, so the music stays off until the toggle is pressed again.
        Host.Start(false);
        Assert.False(Get<AudioSource>("MainMenu").isPlaying);
        Do("press Sound");
        Assert.True(Get<AudioSource>("MainMenu").isPlaying);
        Assert.True(SoundManager.SoundFX());
        Assert.Equal(1, PlayerPrefs.GetInt("pmusic"));
    }

    [Fact]
    public void M8_StoreBuysAreUnpaidUnlessBillingSaysPaid()
    {
        Host.Start(false);
        Do("press StoreButton");
        Assert.True(Shown("Store") && !Shown("Main"));
        // A fresh save starts with one air strike.
        Assert.Equal("1", Text("AirStrikeCount"));
        Do("press Buy5");
        // With no paid answer from billing, the buy prints not paid, shows no wait panel and adds
        // no strikes.
        Assert.Contains("billing: " + Prefs.IAP_5AIRSTRIKES + " not paid", output.ToString());
        Assert.False(Shown("PleaseWait"));
        Assert.Equal(1, StoreController.AirStrikeCount());
        int count = 1;
        foreach (string pack in new[] { Prefs.IAP_5AIRSTRIKES, Prefs.IAP_10AIRSTRIKES, Prefs.IAP_50AIRSTRIKES, Prefs.IAP_100AIRSTRIKES })
        {
            // Each success event adds its pack size, so the count runs 1, 6, 16, 66, 166. The
            // store label follows at once.
            IABAndroid.purchaseSucceededEvent(pack);
            count += pack == Prefs.IAP_5AIRSTRIKES ? 5 : pack == Prefs.IAP_10AIRSTRIKES ? 10 : pack == Prefs.IAP_50AIRSTRIKES ? 50 : 100;
            Assert.Equal(count, StoreController.AirStrikeCount());
            Assert.Equal("" + count, Text("AirStrikeCount"));
        }
        Do("press Offers");
        // Button sound lines are stripped so the check sees the other lines in order: opening
        // offers hides the banner first.
        Assert.EndsWith("ads: banner hidden\noffers: offer wall opened\n", output.ToString().Replace("sound: ButtonSound\n", ""));
        Do("press StoreBack");
        Assert.True(Shown("Main") && !Shown("Store"));
        // Leaving the store shows the banner again.
        Assert.EndsWith("ads: banner shown\n", output.ToString().Replace("sound: ButtonSound\n", ""));
    }

    [Fact]
    public void M9_LinksAndServices()
    {
        Host.Start(false);
        // Each link button prints the address it opens. The more-games press hides the banner just
        // before its link.
        Do("press MoreGames", "press Twitter", "press Facebook", "press Deluxe", "press OpenFeint");
        string said = output.ToString();
        Assert.Contains("ads: banner hidden\nopen URL: http://market.android.com", said);
        Assert.Contains("open URL: http://twitter.com", said);
        Assert.Contains("open URL: http://www.facebook.com", said);
        Assert.Contains("open URL: http://itunes.apple.com", said);
        Assert.Contains("OpenFeint: dashboard opened", said);
        // The game center object is absent on this platform.
        Assert.False(Shown("GameCenter"));
        Do("press Quit");
        // Quit is checked through the flag it sets on the application.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void M10_OneBannerAndOneAnalyticsSessionAcrossScenes()
    {
        Host.Start(false);
        PlayLevel(0);
        Engine.LoadScene("MainMenu");
        Engine.Frame();
        string said = output.ToString();
        // Equal first and last positions mean each line appears at most once, even after returning
        // from a level to the menu scene.
        Assert.Equal(said.IndexOf("ads: banner SMALL created"), said.LastIndexOf("ads: banner SMALL created"));
        Assert.Equal(said.IndexOf("analytics: session started"), said.LastIndexOf("analytics: session started"));
        // Resuming refreshes the offer points and then shows the banner, in that order.
        Do("resume");
        Assert.EndsWith("offers: tap points refreshed\nads: banner shown\n", output.ToString());
        // Quitting the host prints the analytics session end as the last line.
        Host.Quit();
        Assert.EndsWith("analytics: session ended\n", output.ToString());
    }

    [Fact]
    public void M11_PlatformSwitchesKeepWhatAndroidUses()
    {
        Host.Start(false);
        // Objects marked for other platforms, or to deactivate on wake, are gone once the menu is
        // up.
        foreach (string gone in new[] { "NotOnAndroid", "NoAdsBadge", "AllStarBadge", "MacOnly", "PaidOnly", "IPhoneOrIPadOnly", "DeactivateOnAwake", "GameCenter", "GRGameCenter" })
        {
            Assert.False(Shown(gone), gone);
        }
        foreach (string kept in new[] { "DeviceBadge", "AndroidBadge", "MobileOnly", "Deluxe", "OpenFeint", "OnlyOneInstance", "AndroidLogo(Clone)" })
        {
            Assert.True(Shown(kept), kept);
        }
        // A second copy of the single-instance object removes itself within one frame, and the
        // first copy stays.
        Object.Instantiate(Find("OnlyOneInstance"));
        Engine.Frame();
        Assert.False(Shown("OnlyOneInstance(Clone)"));
        // The platform logo is created as a child of the main panel.
        Assert.Equal(Find("Main").transform, Find("AndroidLogo(Clone)").transform.parent);
        Assert.Equal(6.5f, Find("Title").transform.position.y);
        Assert.Equal(-0.5f, Find("Play").transform.position.y);
        Assert.Equal(2, Get<UIButton>("Play").width);
        // The free badge for chapter 2 stays hidden even with chapter 2 saved as the current
        // chapter.
        PlayerPrefs.SetString("chapter", "2");
        Do("press Play", "press Chapter2Tab");
        Assert.False(Shown("Chapter2FreeBadge"));

        // A start with true widens Play to 2.3, checked to three decimals, and adds a menu
        // background at unit scale.
        Host.Start(true);
        Assert.Equal(2.3f, Get<UIButton>("Play").width, 3);
        Assert.True(Shown("MenuBackground(Clone)"));
        Assert.Equal(Vector3.one, Find("MenuBackground(Clone)").transform.localScale);
    }
}
