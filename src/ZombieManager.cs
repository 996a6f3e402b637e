/*
 * Static registry of living zombies that plays random ambient zombie sounds while any are alive,
 * and ends the level when the last one is removed.
 */
using UnityEngine;
using System.Collections;

public class ZombieManager : MonoBehaviour
{
    private static ZombieManager instance;
    private static bool playSounds = true;
    private static ArrayList zombies;
    public GameObject[] zombieSounds;

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        // This runs in every manager's Awake, so each new manager starts from an empty list.
        zombies = new ArrayList();
    }

    private void Start()
    {
        playSounds = true;
        StartCoroutine(ZombieSounds());
    }

    private IEnumerator ZombieSounds()
    {
        while (playSounds)
        {
            // Waits 5 to 10 seconds between sounds. The int Random.Range below excludes
            // zombieSounds.Length, so the index stays in range.
            float delay = Random.Range(5f, 10f);
            yield return new WaitForSeconds(delay);
            if (zombies.Count > 0 && zombieSounds.Length > 0)
            {
                int rand = Random.Range(0, zombieSounds.Length);
                SoundManager.PlaySoundFX(zombieSounds[rand]);
            }
        }
    }

    public static void StopZombieSounds()
    {
        int end = instance.zombieSounds.Length;
        for(int i = 0; i < end; i++)
        {
            SoundManager.StopSoundFX(instance.zombieSounds[i]);
        }
    }

    public static void AddZombie(GameObject zombie)
    {
        zombies.Add(zombie);
    }
    public static void RemoveZombie(GameObject zombie)
    {
        zombies.Remove(zombie);

        // Once the count reaches zero, the sound loop exits after its current wait and playing
        // sounds are stopped. Level.instance, if present, is then told the level is complete.
        if (zombies.Count == 0)
        {
            playSounds = false;
            StopZombieSounds();
            if (Level.instance)
            {
                Level.instance.LevelComplete();
            }
        }
    }

    public static int GetZombieCount()
    {
        return zombies.Count;
    }
}
