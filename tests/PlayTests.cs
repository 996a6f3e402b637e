using moon.telvalio;
using UnityEngine;
using Xunit;

public class PlayTests : HostTest
{
    public PlayTests()
    {
        Host.Start(false);
    }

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
        Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(-4.5f, -7.5f, 0)), true, true, false);
        Engine.Frame();
        Assert.True(Get<Reticle>("Reticle").IsFadingIn());
        Assert.Equal(new Vector3(-6.5f, -6.5f, 0), Find("Reticle").transform.position);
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
        Host.Tap(13, -9);
        ProjectileManager.pauseUpdate = 3;
        Aim(8, 5);
        Time.timeScale = 0.5f;
        Aim(8, 5);
        Time.timeScale = 1;
        Assert.Equal(0, ProjectileManager.GetShotCount());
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
        Aim(0, -5);
        Host.Wait(0.6f);
        Assert.NotNull(Find("Points1000(Clone)"));
        Assert.NotNull(Get<HingeJoint>("Head"));
        Host.Wait(1);
        Assert.Equal(ScoreManager.GetScore().ToString(), Text("Score"));

        Host.Start(false);
        PlayLevel(0);
        Aim(0, -3.6f);
        Host.Wait(0.6f);
        Assert.NotNull(Find("Points2000(Clone)"));
        Assert.Null(Get<HingeJoint>("Head"));
        Assert.True(Find("Neck").GetComponent<ParticleEmitter>().emit);
        Assert.Equal(2000 + 2 * 3000, ScoreManager.GetScore());
    }

    [Fact]
    public void L3_KillsScoreByKindAndArmourTakesAHitFirst()
    {
        PlayLevel(0);
        Zombie Spawn(string prefab)
        {
            Zombie z = ((GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(-8, 5, 0), Quaternion.identity)).GetComponent<Zombie>();
            Host.Wait(0.6f);
            return z;
        }
        int before = ScoreManager.GetScore();
        Assert.True(Spawn("Zombie").KillZombie(false, 1, Vector3.up, Vector3.zero, false, false));
        Assert.Equal(before + 1500, ScoreManager.GetScore());
        Spawn("Zombie").KillZombie(true, 1, Vector3.up, Vector3.zero, false, false);
        Assert.Equal(before + 1500, ScoreManager.GetScore());

        Zombie armored = Spawn("ZombieArmor");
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
        walker.KillZombie(false, null, 1, Vector3.up, walker.transform.position, true, true);
        Get<ZombieBat>("ZombieBat").KillZombie(false, 1, Vector3.up, Vector3.zero, false, true);
        Host.Wait(0.1f);
        Assert.Equal(before + 3000, ScoreManager.GetScore());
        Assert.Null(Find("ZombieBat"));
        Assert.NotNull(Find("BatRagdoll"));
        Assert.True(walker.zombieHead == null);
        Assert.Equal(1, ZombieManager.GetZombieCount());
        Host.Wait(11);
        Assert.Contains("sound: Groan", output.ToString());
    }
}
