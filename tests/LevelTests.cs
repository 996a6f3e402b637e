/*
 * Checks that theme 1 levels load from their data, that their moving parts start with the level,
 * and that the data of every saveable object survives a save and reload. The constructor gives
 * each test a running host on top of the empty prefs that HostTest sets up. A test that opens a
 * second level calls Host.Start again to get back to the menu first.
 */
using System.Collections;
using System.Globalization;
using moon.telvalio;
using UnityEngine;
using Xunit;

public class LevelTests : HostTest
{
    public LevelTests()
    {
        Host.Start(false);
    }

    /// <summary>
    /// Stores the unlock count for theme 1, chapter 1. A count of n makes the button at level index
    /// n pressable, so Unlock(2) lets PlayLevel(2) press Level3.
    /// </summary>
    private static void Unlock(int levels)
    {
        SavePlayerData.SetInt("thm1unlock", levels);
    }

    [Fact]
    public void L1_LevelLoadsFromItsData()
    {
        PlayLevel(0);
        Assert.Equal("LevelScene", Engine.loadedLevel);
        Assert.Equal(new Vector3(0, -5, -0.1f), Find("Zombie").transform.position);
        Assert.Equal(new Vector3(8, 5, 0), Find("Crate").transform.position);
        // Level 0 starts with three tray images, one for each shot the level gives.
        Assert.NotNull(Find("ProjectileImage(Clone)"));
        Assert.NotNull(Find("ProjectileBuckImage(Clone)"));
        Assert.NotNull(Find("ProjectileSplitImage(Clone)"));
        Assert.True(ProjectileManager.canShootBullet);
        Assert.Equal(1, ZombieManager.GetZombieCount());
    }

    [Fact]
    public void L1_MovingPartsStartWithTheLevel()
    {
        Unlock(2);
        PlayLevel(1);
        // Positions are read just after the level loads. After the one-second wait, the bat and
        // walker must have moved right and the platform up.
        float bat = Find("ZombieBat").transform.position.x;
        float walker = Find("ZombieWalk").transform.position.x;
        Host.Wait(1);
        Assert.True(Find("ZombieBat").transform.position.x > bat + 0.5f);
        Assert.True(Find("ZombieWalk").transform.position.x > walker + 0.5f);
        Assert.Equal(3, ZombieManager.GetZombieCount());
        // Restarting returns to the main menu so PlayLevel can walk in again.
        Host.Start(false);
        PlayLevel(2);
        float platform = Find("MovingPlatform").transform.position.y;
        Host.Wait(1);
        Assert.True(Find("MovingPlatform").transform.position.y > platform + 0.5f);
    }

    [Fact]
    public void L9_SaveDataReadBackGivesTheSameData()
    {
        Unlock(2);
        for (int level = 0; level < 3; level++)
        {
            Host.Start(false);
            PlayLevel(level);
            foreach (GameObject go in Engine.Active())
            {
                LevelSaveable saveable = go.GetComponent<LevelSaveable>();
                LevelSettings settings = go.GetComponent<LevelSettings>();
                if (!saveable && !settings)
                {
                    continue;
                }
                // An object with neither component is skipped. LevelSettings is read only when no
                // LevelSaveable is present.
                Hashtable saved = saveable ? saveable.GetSaveData() : settings.GetSaveData();
                // The copy is made from the saved "prefabname" entry, so every save must hold that
                // key.
                GameObject fresh = (GameObject)Object.Instantiate(Resources.Load((string)saved["prefabname"]));
                fresh.name = go.name;
                Hashtable again;
                if (saveable)
                {
                    // Values go in as strings, as a level file holds them, so SetData has to parse
                    // them back.
                    fresh.GetComponent<LevelSaveable>().SetData(Strings(saved));
                    again = fresh.GetComponent<LevelSaveable>().GetSaveData();
                }
                else
                {
                    fresh.GetComponent<LevelSettings>().SetData(Strings(saved));
                    again = fresh.GetComponent<LevelSettings>().GetSaveData();
                }
                // Both sides are compared as strings, so a value read back as a number still
                // matches one kept as text.
                Assert.Equal(saved.Count, again.Count);
                foreach (DictionaryEntry e in saved)
                {
                    Assert.Equal(Strings(saved)[e.Key], Strings(again)[e.Key]);
                }
            }
        }
    }

    // The data as a level file holds it: every value a string.
    private static Hashtable Strings(Hashtable h)
    {
        Hashtable s = new Hashtable();
        foreach (DictionaryEntry e in h)
        {
            // The invariant culture writes decimals with a dot whatever the machine culture, so
            // 0.5 never becomes 0,5.
            s[e.Key] = System.Convert.ToString(e.Value, CultureInfo.InvariantCulture);
        }
        return s;
    }
}
