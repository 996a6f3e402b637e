/*
 * A bomb that slides along +x at its own speed. When the fuse set by Init fires, it spawns the
 * explosion and shrapnel prefabs at its position and removes itself.
 */
using UnityEngine;

public class AirStrikeBomb : MonoBehaviour
{
    public GameObject explosion;
    public GameObject shrapnal;

    private Vector3 moveDir = new Vector3(1, 0, 0);
    private float moveSpeed = 10.0f;
    private float explosionTime = 2.0f;

    public void Init(float time)
    {
        // Explode is scheduled only here, so without Init the bomb just keeps moving.
        moveSpeed = Random.Range(10.0f, 15.0f);
        explosionTime = time;
        Invoke("Explode", explosionTime);
    }

    void Update()
    {
        transform.Translate(moveDir * Time.deltaTime * moveSpeed);
    }

    public void PlaySound()
    {
        // The sound starts 0 to 0.8 s late, so the bombs do not all sound together.
        StartCoroutine(PlaySound(Random.Range(0.0f, 0.8f)));
    }

    public System.Collections.IEnumerator PlaySound(float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.PlaySoundFX(gameObject);
    }

    private void Explode()
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        Instantiate(shrapnal, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
