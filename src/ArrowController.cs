/*
 * Drives a fired arrow. While isFollowTrajectory is set, FixedUpdate turns the arrow to face its
 * velocity, and the first trigger contact of any kind clears that flag. Hitting a Ground, Enemy or
 * Archer tag faster than 5 units per second swaps in the stuck sprite, stops the physics and
 * parents the arrow to what it hit. A hit on an Enemy also adds one point to the score.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    private bool isStuck;
    public Sprite spr;
    public bool isFollowTrajectory;
    private Rigidbody2D bulletRigidbody;

    void Awake()
    {
        bulletRigidbody = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {
        if (!isStuck)
        {
            return;
        }

    }

    void FixedUpdate()
    {
        if (isFollowTrajectory == true)
        {
            // A zero velocity has no direction, so the arrow keeps its rotation instead of
            // snapping to angle 0.
            if (bulletRigidbody.velocity.magnitude != 0)
            {
                float angle = Mathf.Atan2(bulletRigidbody.velocity.y, bulletRigidbody.velocity.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!isStuck)
        {
            isStuck = true;
            isFollowTrajectory = false;
        }
        // Slower hits on these tags, and hits on any other tag, leave the arrow simulated and
        // free.
        if (other.gameObject.tag == "Ground" || other.gameObject.tag == "Enemy" || other.gameObject.tag == "Archer")
        {
            if (GetComponent<Rigidbody2D>().velocity.magnitude > 5)
            {
                GetComponent<SpriteRenderer>().sprite = spr;
                GetComponent<SpriteRenderer>().transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -1;
                GetComponent<Collider2D>().isTrigger = true;
                GetComponent<Rigidbody2D>().simulated = false;
                // Parenting makes the stuck arrow move with the body it hit.
                transform.SetParent(other.gameObject.transform);
                isFollowTrajectory = false;
                if (other.gameObject.tag == "Enemy")
                {
                    ScoreController.score += 1;
                }
            }
        }
    }
}
