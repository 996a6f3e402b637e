/*
 * Plays theme 1 levels through taps and frame steps and checks shooting, scoring, each projectile
 * kind, level props, and the saving done on completion or failure. It ends with a tools scene
 * built in code. The constructor leaves the host on the main menu, and PlayLevel walks from there
 * into a level; a test that needs another level calls Host.Start first. Timing is driven by
 * Host.Wait and Engine.Frame, so each wait sets how far play has run before the next check.
 */
using moon.telvalio;
using UnityEngine;
using Xunit;

public class PlayTests : HostTest
{
    public PlayTests()
    {
        Host.Start(false);
    }

    /// <summary>
    /// Counts active objects with exactly this name, since a name can match several clones.
    /// </summary>
    private static int Count(string name)
    {
        int n = 0;
        foreach (GameObject go in Engine.Active())
        {
            if (go.name == name)
            {
                n++;
            }
        }
        return n;
    }

    [Fact]
    public void L2_TouchAimsAndLiftFires()
    {
        PlayLevel(0);
        // Holding at this screen point starts the reticle fading in at (-6.5, -6.5) rather than
        // under the finger.
        Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(-4.5f, -7.5f, 0)), true, true, false);
        Engine.Frame();
        Assert.True(Get<Reticle>("Reticle").IsFadingIn());
        Assert.Equal(new Vector3(-6.5f, -6.5f, 0), Find("Reticle").transform.position);
        // Releasing at the same point fires. The shot starts at (-12, -7) moving up and right, it
        // uses up the first tray image, and the arm plays its reload.
        Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(-4.5f, -7.5f, 0)), false, false, true);
        Engine.Frame();
        Projectile shot = Get<Projectile>("Projectile(Clone)");
        Assert.Equal(new Vector3(-12, -7, 0), shot.transform.position);
        Assert.True(shot.rigidbody.velocity.x > 0 && shot.rigidbody.velocity.y > 0);
        Assert.Null(Find("ProjectileImage(Clone)"));
        Assert.Equal("reload", Get<PackedSprite>("Arm").playingAnim);
        Assert.Contains("sound: ProjectileManager", output.ToString());
        Assert.Equal(1, ProjectileManager.GetShotCount());
    }

    [Fact]
    public void L2_NoShotOutsideTheTouchAreaWhilePausedOrSlowedOrWhenAllAreFired()
    {
        PlayLevel(0);
        // The point (13, -9) lies outside the touch area, so the tap fires nothing.
        Host.Tap(13, -9);
        // A positive pauseUpdate blocks this aim, and a time scale of 0.5 blocks the next one, so
        // the shot count is still 0.
        ProjectileManager.pauseUpdate = 3;
        Aim(8, 5);
        Time.timeScale = 0.5f;
        Aim(8, 5);
        Time.timeScale = 1;
        Assert.Equal(0, ProjectileManager.GetShotCount());
        // Four aims fire only three shots, one for each projectile image the level starts with.
        Aim(8, 5);
        Aim(8, 5);
        Aim(8, 5);
        Aim(8, 5);
        Assert.Equal(3, ProjectileManager.GetShotCount());
    }

    [Fact]
    public void L3_BodyHitScores1000AndHeadshot2000()
    {
        PlayLevel(0);
        // A shot at (0, -5), where the zombie stands, is a body hit worth 1000 that leaves the
        // head on its hinge.
        Aim(0, -5);
        Host.Wait(0.6f);
        Assert.NotNull(Find("Points1000(Clone)"));
        Assert.NotNull(Get<HingeJoint>("Head"));
        // The score label matches the score a second later.
        Host.Wait(1);
        Assert.Equal(ScoreManager.GetScore().ToString(), Text("Score"));

        Host.Start(false);
        PlayLevel(0);
        // Aiming 1.4 higher hits the head. The hit scores 2000, removes the head joint and starts
        // the neck emitter.
        Aim(0, -3.6f);
        Host.Wait(0.6f);
        Assert.NotNull(Find("Points2000(Clone)"));
        Assert.Null(Get<HingeJoint>("Head"));
        Assert.True(Find("Neck").GetComponent<ParticleEmitter>().emit);
        // The expected total is 2000 plus 2 × 3000, matching the two projectiles left unfired.
        Assert.Equal(2000 + 2 * 3000, ScoreManager.GetScore());
    }

    [Fact]
    public void L3_KillsScoreByKindAndArmourTakesAHitFirst()
    {
        PlayLevel(0);
        // Each spawned zombie gets 0.6 seconds of play before the test kills it.
        Zombie Spawn(string prefab)
        {
            Zombie z = ((GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(-8, 5, 0), Quaternion.identity)).GetComponent<Zombie>();
            Host.Wait(0.6f);
            return z;
        }
        int before = ScoreManager.GetScore();
        // A kill with the first argument false returns true and adds 1500 for a plain zombie. With
        // that argument true, the same kill adds nothing.
        Assert.True(Spawn("Zombie").KillZombie(false, 1, Vector3.up, Vector3.zero, false, false));
        Assert.Equal(before + 1500, ScoreManager.GetScore());
        Spawn("Zombie").KillZombie(true, 1, Vector3.up, Vector3.zero, false, false);
        Assert.Equal(before + 1500, ScoreManager.GetScore());

        Zombie armored = Spawn("ZombieArmor");
        // Armour takes the first hits. The first call frees the helmet and the second drops the
        // static armour, both returning false. Only the third call kills, adding 1000 more for
        // 2500 in all.
        Assert.False(armored.KillZombie(false, 1, Vector3.up, Vector3.zero, true, true));
        Assert.False(armored.helmet.isKinematic);
        Assert.False(armored.KillZombie(false, 1, Vector3.up, Vector3.zero, false, true));
        Assert.False(armored.staticArmor.active);
        Assert.True(armored.KillZombie(false, 1, Vector3.up, Vector3.zero, false, true));
        Assert.Equal(before + 2500, ScoreManager.GetScore());
    }

    [Fact]
    public void L3_WalkersAndBatsDieAndZombiesGroanWhileTheyLive()
    {
        SavePlayerData.SetInt("thm1unlock", 1);
        PlayLevel(1);
        int before = ScoreManager.GetScore();
        ZombieWalk walker = Get<ZombieWalk>("ZombieWalk");
        // Killing the walker and the bat adds 3000 and leaves one of the three zombies. The bat is
        // swapped for its ragdoll, and the walker loses its head.
        walker.KillZombie(false, null, 1, Vector3.up, walker.transform.position, true, true);
        Get<ZombieBat>("ZombieBat").KillZombie(false, 1, Vector3.up, Vector3.zero, false, true);
        Host.Wait(0.1f);
        Assert.Equal(before + 3000, ScoreManager.GetScore());
        Assert.Null(Find("ZombieBat"));
        Assert.NotNull(Find("BatRagdoll"));
        Assert.True(walker.zombieHead == null);
        Assert.Equal(1, ZombieManager.GetZombieCount());
        // Eleven seconds with one zombie left alive are enough for a groan line.
        Host.Wait(11);
        Assert.Contains("sound: Groan", output.ToString());
    }

    [Fact]
    public void L4_BuckFiresTwoMoreAndSplitSplitsAtItsFirstHit()
    {
        PlayLevel(0);
        // The first aim fires the normal shot and the second fires the buck, putting three
        // projectiles in flight.
        Aim(-12, 9);
        Host.Wait(0.1f);
        Aim(-12, 9);
        Host.Wait(0.1f);
        Assert.Equal(3, Count("Projectile(Clone)"));
        // The third shot is the split one. Frames run until it is gone, and by then the count has
        // risen from three to five.
        Aim(-6, 8);
        while (Find("ProjectileSplit(Clone)"))
        {
            Engine.Frame();
        }
        Assert.Equal(5, Count("Projectile(Clone)"));
    }

    [Fact]
    public void L4_ProjectilesEndAfterTheirBounces()
    {
        PlayLevel(0);
        // Hits on the top wall are faked, so bounces can be counted without aiming.
        Collider wall = Get<Collider>("WallTop");
        foreach (string kind in new[] { "Projectile", "ProjectileCannonBall", "ProjectileGrenade" })
        {
            Projectile p = (Projectile)Object.Instantiate(Resources.Load(kind, typeof(Projectile)), new Vector3(8, -2, 0), Quaternion.identity);
            int bounces = 0;
            // Each pass is one frame, one faked wall hit and one more frame to react. The loop
            // ends once the projectile object is destroyed.
            while (p)
            {
                Engine.Frame();
                Engine.Call(p, "OnCollisionEnter", new Collision { collider = wall });
                bounces++;
                Engine.Frame();
            }
            // A normal shot ends after 10 bounces, a cannon ball after 5 and a grenade after 3.
            Assert.Equal(kind == "Projectile" ? 10 : kind == "ProjectileCannonBall" ? 5 : 3, bounces);
        }
        // The check passes if an explosion clone was either printed or is still in the scene.
        Assert.Contains("Explosion(Clone)", output.ToString() + Find("Explosion(Clone)"));
    }

    [Fact]
    public void L4_CannonBallBreaksThroughGrenadeBlastsAndLaserPassesMirrors()
    {
        SavePlayerData.SetInt("thm1unlock", 1);
        PlayLevel(1);
        // On level index 1, the cannon ball breaks the breakable crate and stays in play.
        Aim(10, -8.5f);
        Host.Wait(2.2f);
        Assert.Null(Find("CrateBreakable"));
        Assert.NotNull(Find("ProjectileCannonBall(Clone)"));
        // The grenade blows up, removing the Zombie component from the armoured zombie along with
        // its static armour.
        Aim(2, -5);
        Host.Wait(1.2f);
        Assert.Null(Find("ProjectileGrenade(Clone)"));
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.Null(Find("ZombieArmor").GetComponent<Zombie>());
        Assert.Null(Find("StaticArmor"));
        // The laser passes the mirror and leaves it whole.
        Aim(-3, -3);
        Host.Wait(0.6f);
        Assert.NotNull(Find("Mirror"));
        Assert.NotNull(Find("ProjectileLaser(Clone)"));
    }

    [Fact]
    public void L5_BarrelBlastKillsPushesAndSetsOffItsNeighbour()
    {
        SavePlayerData.SetInt("thm1unlock", 2);
        PlayLevel(2);
        Vector3 camera = Camera.main.transform.position;
        // After 0.62 seconds the barrel blast has killed the zombie for 1500, pushed the other
        // barrel, shaken the camera and tinted the background red.
        Aim(2, -8);
        Host.Wait(0.62f);
        Assert.Equal(1, Count("Barrel"));
        Assert.Null(Find("Projectile(Clone)"));
        Assert.Equal(0, ZombieManager.GetZombieCount());
        Assert.NotNull(Find("Points1500(Clone)"));
        Assert.NotEqual(Vector3.zero, Get<Rigidbody>("Barrel").velocity);
        Assert.NotEqual(camera, Camera.main.transform.position);
        Assert.True(Get<Renderer>("LevelBackground").material.color.r > 0.5f);
        // The pushed barrel goes off 0.3 seconds later, leaving no barrels.
        Host.Wait(0.3f);
        Assert.Equal(0, Count("Barrel"));
        // After another second, the camera is back within 0.4 of its start and the background is
        // still not white.
        Host.Wait(1);
        Assert.True(Vector3.Distance(camera, Camera.main.transform.position) < 0.4f);
        Assert.NotEqual(Color.white, Get<Renderer>("LevelBackground").material.color);
    }

    [Fact]
    public void L5_CratesMirrorsMagnetsAndProps()
    {
        PlayLevel(0);
        // A shot into the crate at (8, 5) leaves the crate standing, plays its sound and ends the
        // projectile.
        Aim(8, 5);
        Host.Wait(1.2f);
        Assert.NotNull(Find("Crate"));
        Assert.Null(Find("Projectile(Clone)"));
        Assert.Contains("sound: Crate", output.ToString());

        Host.Start(false);
        SavePlayerData.SetInt("thm1unlock", 2);
        PlayLevel(1);
        // Projectiles made here are added to liveProjectiles by hand. A grenade sent right at 25
        // units a second destroys the mirror and itself within 0.3 seconds.
        Projectile p = (Projectile)Object.Instantiate(Resources.Load("ProjectileGrenade", typeof(Projectile)), new Vector3(-6, -3, 0), Quaternion.identity);
        p.rigidbody.velocity = new Vector3(25, 0, 0);
        ProjectileManager.liveProjectiles.Add(p);
        Host.Wait(0.3f);
        Assert.Null(Find("Mirror"));
        Assert.Null(Find("ProjectileGrenade(Clone)"));
        // A laser going straight up near the magnet is pulled to the left within one frame.
        Projectile pulled = (Projectile)Object.Instantiate(Resources.Load("ProjectileLaser", typeof(Projectile)), new Vector3(3, 7, 0), Quaternion.identity);
        pulled.rigidbody.velocity = new Vector3(0, 25, 0);
        Engine.Frame();
        Assert.True(pulled.rigidbody.velocity.x < 0);

        Host.Start(false);
        PlayLevel(2);
        float prop = Find("RollingProp").transform.position.y;
        Host.Wait(0.5f);
        Assert.True(Find("RollingProp").transform.position.y < prop);
        // With activeProp off and the body asleep, the prop stays where it is.
        Get<Prop>("RollingProp").activeProp = false;
        Get<Rigidbody>("RollingProp").Sleep();
        prop = Find("RollingProp").transform.position.y;
        Host.Wait(0.5f);
        Assert.Equal(prop, Find("RollingProp").transform.position.y);
        // The rotor sits on its windmill, both as placed in the level and for a windmill made at
        // run time.
        Assert.Equal(Find("Windmill").transform.position, Find("Rotor").transform.position);
        GameObject windmill = (GameObject)Object.Instantiate(Resources.Load("Windmill"), new Vector3(-5, 4, 0), Quaternion.identity);
        Assert.Equal(windmill.transform.position, windmill.GetComponent<Windmill>().rotor.transform.position);
    }

    [Fact]
    public void L5_TriggerSendsItsPlatformOverAndBack()
    {
        SavePlayerData.SetInt("thm1unlock", 2);
        PlayLevel(2);
        // A shot at (2, 8) switches the trigger on. The test then destroys the shot by hand.
        Aim(2, 8);
        Host.Wait(1);
        Get<Projectile>("Projectile(Clone)").DestroyMe();
        Assert.Equal("triggeron", Get<PackedSprite>("Trigger").playingAnim);
        Host.Wait(2);
        // Two seconds later the platform has moved to (6, 2).
        Assert.Equal(new Vector3(6, 2, 0), Find("TriggerMovingPlatform").transform.position);
        // A second projectile sent across the trigger switches it off, and the platform goes back
        // to (6, 5).
        Projectile p = (Projectile)Object.Instantiate(Resources.Load("Projectile", typeof(Projectile)), new Vector3(0, 8, 0), Quaternion.identity);
        p.rigidbody.velocity = new Vector3(25, 0, 0);
        ProjectileManager.liveProjectiles.Add(p);
        Host.Wait(0.2f);
        p.DestroyMe();
        Host.Wait(2);
        Assert.Equal("triggeroff", Get<PackedSprite>("Trigger").playingAnim);
        Assert.Equal(new Vector3(6, 5, 0), Find("TriggerMovingPlatform").transform.position);
    }

    [Fact]
    public void L6_CompleteSavesProgressAndReturnsToTheLevelPanel()
    {
        PlayLevel(0);
        // One body hit clears level 0 with two shots unused: 1000 plus 2 × 3000 gives the 7000 and
        // three stars checked below.
        Aim(0, -5);
        Host.Wait(3);
        Assert.Contains("Level complete: score 7000, stars 3", output.ToString());
        // The best score, the theme total, the star sum, the level stars and the unlock count are
        // all saved. Play then returns to the first level panel with Level2 enabled.
        Assert.Equal(7000, GRSavableInt.Get("score0").Value);
        Assert.Equal(7000, SavePlayerData.GetInt("t1total"));
        Assert.Equal(3, SavePlayerData.GetInt("lvstars0"));
        Assert.Equal(3, SavePlayerData.GetInt("t1stars"));
        Assert.Equal(1, SavePlayerData.GetInt("thm1unlock"));
        Assert.Equal("MainMenu", Engine.loadedLevel);
        Assert.NotNull(Find("Levels1"));
        Assert.True(Get<UIButton>("Level2").controlIsEnabled);
        Assert.Equal("star", Get<PackedSprite>("Star3").playingAnim);

        // A miss first leaves one shot unused, so the replay scores 4000 and two stars. That is
        // below the best, so no total or star count changes.
        PlayLevel(0);
        Aim(8, 5);
        Aim(0, -5);
        Host.Wait(3);
        Assert.Contains("Level complete: score 4000, stars 2", output.ToString());
        Assert.Equal(7000, SavePlayerData.GetInt("t1total"));
        Assert.Equal(3, SavePlayerData.GetInt("t1stars"));
        Assert.Equal(3, SavePlayerData.GetInt("lvstars0"));
    }

    [Fact]
    public void L6_TotalsGainOnlyTheImprovementAndUnlockNeverDrops()
    {
        // Earlier results are set up here: a best of 5000 and one star on level 0, with ten levels
        // unlocked.
        new GRSavableInt { Value = 5000 }.Save("score0");
        SavePlayerData.SetInt("t1total", 5000);
        SavePlayerData.SetInt("lvstars0", 1);
        SavePlayerData.SetInt("t1stars", 1);
        SavePlayerData.SetInt("thm1unlock", 10);
        PlayLevel(0);
        Aim(0, -5);
        Host.Wait(3);
        // Totals gain only the improvement: 5000 + (7000 − 5000) gives 7000, and 1 + (3 − 1) gives
        // 3. The unlock count stays at 10 instead of dropping to 1.
        Assert.Equal(7000, SavePlayerData.GetInt("t1total"));
        Assert.Equal(3, SavePlayerData.GetInt("t1stars"));
        Assert.Equal(10, SavePlayerData.GetInt("thm1unlock"));

        PlayLevel(0);
        // Changing chapter and level index while the level runs sends the result to chapter 2
        // keys, which end in 2. The chapter 1 total stays at 7000.
        PlayerPrefs.SetString("chapter", "2");
        PlayerPrefs.SetInt("ltli", 240);
        Aim(8, 5);
        Aim(-6, 8);
        Aim(0, -5);
        Host.Wait(3);
        // Two misses before the hit leave no shots over, giving 1000 and one star.
        Assert.Contains("Level complete: score 1000, stars 1", output.ToString());
        Assert.Equal(1000, SavePlayerData.GetInt("t1total2"));
        Assert.Equal(1, SavePlayerData.GetInt("t1stars2"));
        Assert.Equal(1, SavePlayerData.GetInt("thm1unlock2"));
        Assert.Equal(7000, SavePlayerData.GetInt("t1total"));
    }

    [Fact]
    public void L7_OutOfProjectilesWithZombiesLeftFailsAndSavesNothing()
    {
        PlayLevel(0);
        // Three misses use every shot while the zombie is still alive.
        Aim(8, 5);
        Aim(-6, 8);
        Aim(8, 5);
        Host.Wait(20);
        Assert.Contains("Level failed: score 0, stars 0", output.ToString());
        Assert.DoesNotContain("Level complete", output.ToString());
        // A failure saves no best score, no unlock and no stars, and Level2 stays locked after the
        // return to the menu.
        Assert.Null(GRSavableInt.Get("score0"));
        Assert.Equal(0, SavePlayerData.GetInt("thm1unlock"));
        Assert.Equal(0, SavePlayerData.GetInt("lvstars0"));
        Assert.Equal("MainMenu", Engine.loadedLevel);
        Assert.False(Get<UIButton>("Level2").controlIsEnabled);
    }

    [Fact]
    public void L8_AirStrikeKillsEveryZombieAndCompletesTheLevel()
    {
        SavePlayerData.SetInt("thm1unlock", 1);
        PlayLevel(1);
        // The air strike spends the one strike a new save has, drops ten bombs and blocks firing
        // through pauseUpdate.
        Do("press AirStrikeButton");
        Assert.Equal(0, StoreController.AirStrikeCount());
        Assert.Equal(10, Count("Bomb(Clone)"));
        Assert.True(ProjectileManager.pauseUpdate > 0);
        Host.Wait(3);
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.Equal(0, ZombieManager.GetZombieCount());
        // Every zombie on the level dies, and the level completes with 9000 and three stars.
        Assert.Contains("Level complete: score 9000, stars 3", output.ToString());

        // The strike spent above is still spent after the restart. Pressing the button now opens
        // the store on the menu instead of the main panel.
        Host.Start(false);
        PlayLevel(0);
        Do("press AirStrikeButton", "wait 0.1");
        Assert.Equal("MainMenu", Engine.loadedLevel);
        Assert.NotNull(Find("Store"));
        Assert.Null(Find("Main"));
    }

    [Fact]
    public void T1_GridClickExplosionAndDistanceScore()
    {
        // The builder makes a camera at z −10, a grid, a click explosion with force 1000 and
        // radius 5, a hero body at x 2, and a counter watching the hero.
        Engine.scenes["Tools"] = () =>
        {
            new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
            new GameObject("Grid").AddComponent<DrawGrid>();
            ExplotionAtMouseclick click = new GameObject("Click").AddComponent<ExplotionAtMouseclick>();
            click.force = 1000;
            click.radius = 5;
            GameObject hero = new GameObject("Hero");
            hero.AddComponent<Rigidbody>();
            hero.transform.position = new Vector3(2, 0, 0);
            ScoreCounter counter = new GameObject("Counter").AddComponent<ScoreCounter>();
            counter.guitext = counter.gameObject.AddComponent<GUIText>();
            counter.hero = hero;
        };
        // The flag is cleared first, so the check below shows that loading this scene sets it back
        // to true.
        ProjectileManager.canShootBullet = false;
        Engine.LoadScene("Tools");
        Engine.Frame();
        Assert.True(ProjectileManager.canShootBullet);
        Assert.Equal("Score: 0", Get<GUIText>("Counter").text);
        // A click at the world origin blasts the hero, 2 units away and inside radius 5, to the
        // right.
        Input.SetMouse(Camera.main.WorldToScreenPoint(Vector3.zero), true, true, false);
        Engine.Frame();
        Assert.True(Get<Rigidbody>("Hero").velocity.x > 5);
        Host.Wait(1);
        // The score is the hero's floored x plus one, so at x 7.4 the counter reads Score: 8.
        string score = "Score: " + (Mathf.FloorToInt(Find("Hero").transform.position.x) + 1);
        Assert.Equal(score, Get<GUIText>("Counter").text);
        // After GameOver the text stops changing and turns to a colour with green at 0.75.
        Get<ScoreCounter>("Counter").GameOver();
        Host.Wait(1);
        Assert.Equal(score, Get<GUIText>("Counter").text);
        Assert.Equal(0.75f, Get<GUIText>("Counter").material.color.g);
    }
}
