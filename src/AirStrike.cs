/*
 * Runs an air strike. DoAirStrike drops ten bombs at random points on the line from point1 to
 * point2, each with its own fuse. It then starts a coroutine that, after one second, kills every
 * Zombie, ZombieBat and ZombieWalk in turn. Awake picks the bomb prefab by Level.isSmallScreen.
 * The static calls need an Awake to have run first.
 */
using UnityEngine;

public class AirStrike : MonoBehaviour
{
    public Transform point1;
    public Transform point2;

    private Object bomb;
    private int numberBombs = 10;

    private static AirStrike instance;

    void Awake()
    {
        // Only the first AirStrike becomes the static instance, and DoAirStrike works only through
        // it.
        if (instance == null)
        {
            instance = this;
        }

        string prefabName = Level.isSmallScreen ? "_small/Bomb" : "Bomb";
        bomb = Resources.Load(prefabName);
    }

    public static void DoAirStrike()
    {
        for (int i = 0; i < instance.numberBombs; i++)
        {
            // Random.value lies in [0,1] and picks a point along the segment, so 0.5 gives its
            // midpoint.
            Vector3 pos = Vector3.Lerp(instance.point1.position, instance.point2.position, Random.value);
            GameObject gobj = (GameObject)Instantiate(instance.bomb);
            AirStrikeBomb asbomb = gobj.GetComponent<AirStrikeBomb>();
            gobj.transform.position = pos;
            // The first bomb always goes off at 0.6 s and the rest at 0.4 to 2.5 s, so the blasts
            // spread out.
            asbomb.Init(i == 0 ? 0.6f : Random.Range(0.4f, 2.5f));
            // Only the first four bombs play a sound.
            if (i < 4)
            {
                asbomb.PlaySound();
            }
        }

        // The coroutine is started on the stored instance because DoAirStrike is static.
        instance.StartCoroutine("KillZombies");
    }

    public System.Collections.IEnumerator KillZombies()
    {
        yield return new WaitForSeconds(1.0f);

        Zombie[] zombies = FindObjectsOfType(typeof(Zombie)) as Zombie[];
        foreach (Zombie z in zombies)
        {
            z.KillZombie(true, Random.Range(5.0f, 20.0f), Vector2.up, z.transform.position, false, false, false, false);
            // Short random gaps between kills make zombies fall one after another, not all
            // together.
            yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
        }

        ZombieBat[] zombiebats = FindObjectsOfType(typeof(ZombieBat)) as ZombieBat[];
        foreach (ZombieBat z in zombiebats)
        {
            z.KillZombie(true, Random.Range(5.0f, 20.0f), Vector2.up, z.transform.position, false, false, false, false);
            yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
        }

        ZombieWalk[] zombiewalk = FindObjectsOfType(typeof(ZombieWalk)) as ZombieWalk[];
        foreach (ZombieWalk z in zombiewalk)
        {
            // ZombieWalk.KillZombie takes a different argument list, with null as its second
            // argument.
            z.KillZombie(true, null, Random.Range(5.0f, 20.0f), Vector2.up, z.transform.position, false, false, false);
            yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
        }
    }
}
