/*
 * Runs an enemy archer on a timer from Update. It waits shotDelay, then getAngleAndPower picks a
 * random aim angle and the power needed to reach target. turnArcher spends shotDelay/2 rotating
 * and drawing the bow, then launchingArrow fires and the wait restarts. The isGetAngle and
 * isTurning flags move it through these phases, and the angle and power fields carry the chosen
 * shot from aiming to firing. isLeftSide flips the aim range, the draw direction and the arrow's
 * rotation.
 */
using UnityEngine;

public class MainEnemy : MonoBehaviour
{
    public GameObject rightHand;

    public Transform departurePoint;
    public GameObject bullet;
    public GameObject arrow;

    private Vector2 startPoint;
    private Vector2 endPoint;
    private float distance, power;
    private float angle;

    LineRenderer bowstring;
    public float shotDelay;
    private float delay;
    private float targetingTime;
    public Transform target;
    private bool isGetAngle;
    private bool isTurning;

    private float startTime;
    private float previousAngle;

    public AudioClip[] arrowSound;
    public bool isLeftSide;

    // Use this for initialization
    void Start()
    {
        delay = shotDelay;
        targetingTime = 0;
        bowstring = GetComponent<LineRenderer>();
        bowstring.SetVertexCount(3);
        bowstring.sortingOrder = 3;
        bowstring.SetPosition(0, new Vector3(1.95f, 1.3f, 0));
        bowstring.SetPosition(1, new Vector3(1.66f, 0, 0));
        bowstring.SetPosition(2, new Vector3(1.95f, -1.19f, 0));
        isGetAngle = true;
        isTurning = false;
    }

    // Update is called once per frame
    void Update()
    {
        // When the wait ends, aiming and the first turnArcher call happen in the same frame; the
        // shot fires in the frame where targetingTime is found at or below zero.
        if(isGetAngle)
        {
            if(delay > 0)
            {
                delay -= Time.deltaTime;
            }
            else
            {
                getAngleAndPower();
                targetingTime = shotDelay/2;
                isGetAngle = false;
                isTurning = true;
                startTime = Time.time;
            }
        }
        if(isTurning)
        {
            if(targetingTime > 0)
            {
                targetingTime -= Time.deltaTime;
                turnArcher();
            }
            else
            {
                isTurning = false;
            }
        }
        if(!isGetAngle && !isTurning)
        {
            isGetAngle = true;
            isTurning = false;
            launchingArrow();
            delay = shotDelay;
        }
    }

    void getAngleAndPower()
    {
        // Keeps the last shot's angle so that turnArcher rotates from there, starting from 0
        // before the first shot.
        previousAngle = angle;
        arrow.SetActive(true);
        //Get the firing angle
        float targetX = target.position.x;
        float targetY = target.position.y;
        float srcX = transform.position.x;
        float srcY = transform.position.y;

        Vector2 direction = new Vector2(srcX - targetX, srcY - targetY);
        direction.Normalize();
        // This is the elevation of the source as seen from the target: 0 when both are level,
        // positive when the enemy stands higher.
        float elevation = Mathf.Asin(direction.y) * Mathf.Rad2Deg;
        // For a right-side enemy the angle lies between -65 and elevation-5, and launchingArrow
        // adds 180 degrees, so on level ground the shot leaves at about 115 to 175 degrees, up and
        // to the left.
        if(isLeftSide == false)
        {
            angle = Random.Range(-65f, elevation - 5f);
        }
        else
        {
            angle = Random.Range(65f, elevation + 5f);
        }
        //Get the power
        float xDist = (targetX - srcX);
        // Solves the drag-free arc y = srcY + xDist·tan(angle) − g·t²/2 for the time t at which it
        // reaches targetY, with g = 9.81; twiceDrop must be positive to give a real flight time.
        float twiceDrop = (2 * (srcY + xDist * Mathf.Tan(angle * Mathf.Deg2Rad) - targetY));
        float timeSquared = twiceDrop / 9.81f;
        float flightTime = Mathf.Sqrt(timeSquared);
        // Gets the launch speed from x = v·cos(angle)·t. A target to the left makes xDist, and so
        // power, negative. Example: source (10,0), target (0,0), angle -45 gives twiceDrop = 20, t
        // ≈ 1.43 s and power ≈ -10 / 1.43 / 0.707 ≈ -9.9.
        power = xDist / flightTime / Mathf.Cos(angle * Mathf.Deg2Rad);
        // Adds up to ±2 so that shots scatter around the solved value.
        power = power + Random.Range(-2f, 2f);
    }

    void turnArcher()
    {
        // Reaches 1 after 0.5 s and Mathf.Lerp clamps there, so the turn finishes within half a
        // second whatever shotDelay is.
        float drawProgress = (Time.time - startTime) / 0.5f;
        transform.rotation = Quaternion.AngleAxis(Mathf.Lerp(previousAngle, angle, drawProgress), Vector3.forward);
        if(isLeftSide == false)
        {
            // The hand and the string middle move by power/50; with the power of about -9.9 above,
            // both shift by about -0.2 units.
            rightHand.transform.localPosition = new Vector2(Mathf.Lerp(0, power / 50, drawProgress), 0);
            bowstring.SetPosition(1, new Vector3(Mathf.Lerp(1.18f, 1.18f + power / 50, drawProgress), 0, 0));
        }
        else
        {
            rightHand.transform.localPosition = new Vector2(Mathf.Lerp(0, 0 - power / 50, drawProgress), 0);
            bowstring.SetPosition(1, new Vector3(Mathf.Lerp(1.18f, 1.18f - power / 50, drawProgress), 0, 0));
        }
    }

    void launchingArrow()
    {
        int i = Random.Range(0, arrowSound.Length);
        AudioSource.PlayClipAtPoint(arrowSound[i], transform.position);

        arrow.SetActive(false);
        Quaternion rot;
        if(isLeftSide == false)
        {
            // The extra 180 degrees matches the reversed direction that a negative power gives the
            // force below.
            rot = Quaternion.Euler(0, 0, angle + 180);
        }
        else
        {
            rot = Quaternion.Euler(0, 0, angle);
        }

        GameObject generatedArrow = Instantiate(bullet, departurePoint.transform.position, rot);

        //Calculate the direction
        float cos = Mathf.Cos(angle * Mathf.Deg2Rad);
        float sin = Mathf.Sin(angle * Mathf.Deg2Rad);
        // The force is the unit vector of angle scaled by 195 × power, so a negative power points
        // it the opposite way.
        generatedArrow.GetComponent<Rigidbody2D>().AddForce(new Vector2(cos * 195 * power, sin * 195 * power));
        bowstring.SetPosition(1, new Vector3(1.95f, 0, 0));
    }
}
