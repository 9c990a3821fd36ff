/*
 * Tracks the player archer's health. Triggers subtract damage, doHeal adds one point while hp is
 * below maxHp, and Update watches for hp reaching zero. At zero it sets the static isDead and
 * GameController.isPlayerDead flags at once. It then counts deadDelay down frame by frame before
 * spawning the death effect, setting GameController.isGameOver and destroying the object.
 */
using UnityEngine;

public class ArcherHP : MonoBehaviour
{
    public float maxHp;
    public float hp;
    public float damage;
    public ParticleSystem dead;
    /// <summary>
    /// Static, so it is shared by every instance; Start clears it again on each scene load.
    /// </summary>
    public static bool isDead;
    public AudioClip[] impactSounds;




    public ParticleSystem heal_Particle;

    public float deadDelay = 0.5f;
    // Use this for initialization
    void Start()
    {
        isDead = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {
            isDead = true;

            if (GameController.isPlayerDead == false)
            {
                GameController.isPlayerDead = true;
            }

            // With the default 0.5, about half a second passes between the death flags and the
            // object's removal.
            if (deadDelay > 0)
            {
                deadDelay -= Time.deltaTime;
            }
            else
            {
                //To play the ParticleSystem
                Instantiate(dead, transform.position, transform.rotation);
                GameController.isGameOver = true;
                Destroy(gameObject);
            }

        }

    }

    //총알 맞으면 피 닳게
    void OnTriggerEnter2D(Collider2D other)
    {

        int i = Random.Range(0, impactSounds.Length);
        AudioSource.PlayClipAtPoint(impactSounds[i], transform.position);

        hp -= damage;
    }

    public void doHeal()
    {
        // Because the check runs before adding, a fractional hp can end above maxHp, e.g. 9.5 of
        // 10 becomes 10.5.
        if (hp < maxHp)
        {
            hp += 1;
            Instantiate(heal_Particle, transform.position, heal_Particle.transform.rotation);

            // Removes at most one stuck arrow clone per heal, searching the scene paths under the
            // body root first, then head, leg and leg2.
            GameObject arrow = GameObject.Find("/Stickman/arrow2(Clone)");
            if (arrow == null)
            {
                arrow = GameObject.Find("/Stickman/head/arrow2(Clone)");
            }
            if (arrow == null)
            {
                arrow = GameObject.Find("/Stickman/leg/arrow2(Clone)");
            }
            if (arrow == null)
            {
                arrow = GameObject.Find("/Stickman/leg2/arrow2(Clone)");
            }

            if (arrow != null)
            {
                Destroy(arrow);
            }
        }
    }
}
