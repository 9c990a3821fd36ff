/*
 * Makes a hit zone on the archer. Any trigger entering it plays a random impact clip and subtracts
 * this zone's own damage from the ArcherHP found on this object or a parent. If a headshot effect
 * is assigned, it also spawns that effect 3 units right of and 0.5 units above the zone.
 */
using UnityEngine;

public class ArcherCritPoint : MonoBehaviour
{
    public float damage;
    public ParticleSystem headshot;
    private ArcherHP archerHP;
    public AudioClip[] impactSounds;

    // Use this for initialization
    void Start()
    {
        archerHP = gameObject.GetComponentInParent<ArcherHP>();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        int i = Random.Range(0, impactSounds.Length);
        AudioSource.PlayClipAtPoint(impactSounds[i], transform.position);
        archerHP.hp -= damage;
        if (headshot != null)
        {
            Vector2 pos = new Vector2(transform.position.x + 3, transform.position.y + 0.5f);
            Instantiate(headshot, pos, headshot.transform.rotation);
        }
    }
}
