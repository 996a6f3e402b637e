/*
 * Runs one level. Awake builds it from the data named by PlayerPrefs ltl: one object a line,
 * key=value pairs split by ';', prefabname first. Start starts the placed objects and, a frame
 * later, shooting. The level ends once: complete when the last zombie dies (bonus for unfired
 * projectiles, stars, best score, theme totals, unlock and leaderboard report, a frame after the
 * kill so that it has scored), failed when the last projectile is gone with zombies left. Either way the menu comes back on the level select.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays one level from the text resource named in PlayerPrefs. Awake instantiates each listed
/// prefab and passes it its key/value data. Start runs every saveable's Startup and, one frame
/// later, allows shooting. Once ListenForBullets is called, WaitForBullets polls each frame until
/// no projectile is live and then fails the level if zombies remain. LevelComplete ends the level
/// the other way. The shared ended flag lets only the first outcome record scores and send the game
/// back to the menu.
/// </summary>
public class Level : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the level currently running.
    /// </summary>
    public static Level instance;
    private List<LevelSaveable> saveables = new List<LevelSaveable>();
    private bool ended;

    public static bool isSmallScreen
    {
        get { return App.IsSmallScreen(); }
    }

    void Awake()
    {
        instance = this;
        TextAsset data = (TextAsset)Resources.Load(PlayerPrefs.GetString(Prefs.LEVEL_TO_LOAD), typeof(TextAsset));
        foreach (string line in data.text.Split('\n'))
        {
            string entry = line.Trim();
            if (entry == "")
            {
                continue;
            }
            Hashtable h = new Hashtable();
            foreach (string pair in entry.Split(';'))
            {
                string[] kv = pair.Split('=');
                // For example, prefabname=Zombie;x=3 gives two entries. A repeated key keeps its
                // last value.
                h[kv[0]] = kv[1];
            }
            GameObject obj = (GameObject)Instantiate(Resources.Load((string)h["prefabname"]));
            obj.name = (string)h["prefabname"];
            LevelSettings settings = obj.GetComponent<LevelSettings>();
            // The settings object is not treated as a saveable. Every other prefab must carry a
            // LevelSaveable, which Scenes' Placed provides.
            if (settings)
            {
                settings.SetData(h);
            }
            else
            {
                LevelSaveable saveable = obj.GetComponent<LevelSaveable>();
                saveable.SetData(h);
                saveables.Add(saveable);
            }
        }
    }

    IEnumerator Start()
    {
        // Runs in Start, after Awake has given every object its data.
        foreach (LevelSaveable saveable in saveables)
        {
            saveable.Startup();
        }
        yield return 0;
        ProjectileManager.canShootBullet = true;
    }

    public void ListenForBullets()
    {
        StartCoroutine(WaitForBullets());
    }

    private IEnumerator WaitForBullets()
    {
        while (ProjectileManager.LiveProjectiles())
        {
            yield return 0;
        }
        // If no zombies remain here, the level was either completed or is about to be, so the
        // LevelComplete path handles it.
        if (ZombieManager.GetZombieCount() > 0 && !ended)
        {
            ended = true;
            ProjectileManager.ShotsDone();
            Debug.Log("Level failed: score " + ScoreManager.GetScore() + ", stars 0");
            StartCoroutine(ReturnToMenu());
        }
    }

    public void LevelComplete()
    {
        if (ended)
        {
            return;
        }
        ended = true;
        ProjectileManager.ShotsDone();
        StartCoroutine(Complete());
    }

    // A frame later, so that the last kill has scored.
    private IEnumerator Complete()
    {
        yield return 0;
        int left = ProjectileManager.projectileCount;
        for (int i = 0; i < left; i++)
        {
            // One bonus for each unfired projectile, placed at that projectile's HUD position.
            ScoreManager.AddToScore(Prefs.SCORE_EXTRA_BULLET, ProjectileManager.GetHUDProjectilePosition(i), true);
        }
        // Stars: 0 left gives 1, 1 left gives 2, and 2 or more left give 3.
        int stars = Mathf.Min(3, 1 + left);

        int levelIndex = PlayerPrefs.GetInt(Prefs.LEVEL_TO_LOAD_INDEX);
        string theme = PlayerPrefs.GetString(Prefs.THEME_TO_LOAD).Replace("theme_", "");
        string chapter = PlayerPrefs.GetString(Prefs.CHAPTER_NUMBER);
        string totalId = "t" + theme + "total" + chapter;
        string starsId = "t" + theme + "stars" + chapter;
        string unlockId = "thm" + theme + "unlock" + chapter;

        // best is read before SubmitScore, so the theme total grows by the gain only: best 800 and
        // new 1200 add 400.
        int best = ScoreManager.GetHighScore(Prefs.LEVEL_SCORE + levelIndex);
        if (ScoreManager.SubmitScore(Prefs.LEVEL_SCORE + levelIndex))
        {
            SavePlayerData.SetInt(totalId, SavePlayerData.GetInt(totalId) + ScoreManager.GetScore() - best);
        }
        int savedStars = SavePlayerData.GetInt(Prefs.LEVEL_STAR_COUNT + levelIndex);
        if (stars > savedStars)
        {
            SavePlayerData.SetInt(Prefs.LEVEL_STAR_COUNT + levelIndex, stars);
            // The theme star total grows by the gain as well: a saved 1 followed by a new 3 adds
            // 2.
            SavePlayerData.SetInt(starsId, SavePlayerData.GetInt(starsId) + stars - savedStars);
        }
        // Unlock progress never goes down. For example, levelIndex 25 unlocks up to 26, and
        // levelIndex 65 gives 6.
        SavePlayerData.SetInt(unlockId, Mathf.Max(SavePlayerData.GetInt(unlockId), levelIndex % 60 + 1));

        string leaderboard = PlayerPrefs.GetString(Prefs.GAMECENTER_LEADERBOARD);
        GRGameCenter.ReportScore(SavePlayerData.GetInt(totalId), leaderboard);
        OpenFeintController.ReportScore(SavePlayerData.GetInt(totalId), leaderboard);

        Debug.Log("Level complete: score " + ScoreManager.GetScore() + ", stars " + stars);
        StartCoroutine(ReturnToMenu());
    }

    private IEnumerator ReturnToMenu()
    {
        PlayerPrefs.SetInt(Prefs.FROM_GAME, 1);
        // FROM_GAME is set before the two-second wait, so the menu sees it when it loads.
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel("MainMenu");
    }

    public void UseAirStrike()
    {
        int count = StoreController.AirStrikeCount();
        if (count > 0)
        {
            StoreController.SetAirStrikeCount(count - 1);
            ProjectileManager.pauseUpdate = 2;
            AirStrike.DoAirStrike();
        }
        else
        {
            // With no air strikes left, the player goes straight to the menu, with a FROM_GAME
            // value that differs from ReturnToMenu's 1.
            PlayerPrefs.SetInt(Prefs.FROM_GAME, 3);
            Application.LoadLevel("MainMenu");
        }
    }
}
