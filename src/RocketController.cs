/*
 * When the rocket collides with an object tagged Enemy or ground, it spawns the explosion effect
 * and pushes every Rigidbody2D on the Default layer within radius 2 away from the blast. It then
 * destroys itself; collisions with other tags do nothing.
 */
using UnityEngine;

public class RocketController : MonoBehaviour
{
    public ParticleSystem explosion;

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Tag comparison is case-sensitive, so only the exact tag "ground" matches here.
        if (coll.gameObject.tag == "Enemy" || coll.gameObject.tag == "ground")
        {
            //파티클 발사
            Instantiate(explosion, transform.position, transform.rotation);
            //폭발 범위 설정
            Vector2 explosionPos = new Vector2(transform.position.x, transform.position.y);
            // The mask is the single bit for the Default layer's index, so colliders on other
            // layers are not pushed.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(explosionPos, 2, 1 << LayerMask.NameToLayer("Default"));

            foreach (Collider2D hit in colliders)
            {
                Rigidbody2D rb = hit.GetComponent<Rigidbody2D>();
                if (rb == null)
                    continue;
                float xPos = rb.transform.position.x - explosionPos.x;
                float yPos = rb.transform.position.y - explosionPos.y;
                Vector2 hitPos = new Vector2(rb.transform.position.x, rb.transform.position.y);
                // The impulse falls off inversely with distance: a body 0.5 units away gets 40,
                // and one at the 2-unit edge gets 10.
                rb.AddForce(new Vector2(xPos, yPos).normalized * 20 / Vector2.Distance(hitPos, explosionPos), ForceMode2D.Impulse);
            }
            Destroy(gameObject);
        }
    }
}
