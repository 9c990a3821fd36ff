/*
 * Makes a splash zone. Any trigger entering faster than 6 units per second plays a random splash
 * clip at the water and spawns the splash effect where the entering object is.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    public ParticleSystem splash;
    public AudioClip[] splashSounds;


    void OnTriggerEnter2D(Collider2D Hit)
    {
       // Every entering collider is expected to carry a Rigidbody2D, since its velocity is read
       // without a check.
       if (Hit.GetComponent<Rigidbody2D>().velocity.magnitude > 6)
        {
            int i = Random.Range(0, splashSounds.Length);
            AudioSource.PlayClipAtPoint(splashSounds[i], transform.position);
            Instantiate(splash, Hit.transform.position, splash.transform.rotation);
        }
    }
}
