/*
 * Turns a press, drag and release on the archer into a shot. OnMouseDown stores the press point.
 * Each OnMouseDrag aims the body away from the pointer within the angle limits, turns the clamped
 * drag length into power, pulls the hand and bowstring back and, if enabled, redraws the
 * trajectory preview. OnMouseUp reads the startPoint, endPoint, directionVector and power that the
 * drags left behind and spawns bullets[0] with that force. It then restores the hand and string,
 * hides the preview and plays a random clip, so the calls must come in the order press, drag,
 * release.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArcherController : MonoBehaviour {
    private Camera cam;
    public GameObject rightHand;
    public float minAngle, maxAngle;
    public Transform departurePoint;
    public GameObject[] bullets;
    private Vector2 directionVector;
    private Vector2 startPoint;
    private Vector2 endPoint;
    public GameObject arrow;
    public bool showTrajectory;
    public GameObject TrajectoryPointPrefeb;
    /// <summary>
    /// Read once in Start to build the preview list, and setTrajectoryPoints fills exactly this
    /// many entries, so it must not change after Start.
    /// </summary>
    public int numOfTrajectoryPoints = 30;
    private float power;
    private int i;
    private float bulletMass;
    private List<GameObject> trajectoryPoints;
    private float basicrightHandXPos;
    private Collider2D coll;
    public AudioClip[] arrowSound;

    LineRenderer bowstring;

    Rect rect;
    private bool isTargeting;

    // Use this for initialization
    void Start () {
        isTargeting = false;
        coll = GetComponent<Collider2D>();
        //For selecting main camera
        if (cam == null)
        {
            cam = Camera.main;
        }
        //For trajectory
        trajectoryPoints = new List<GameObject>();
        // Used only for the preview velocity; the release force goes to the spawned bullet's own
        // Rigidbody2D.
        bulletMass = 2;
        // Preview points are created only if showTrajectory is true here; the drag handler checks
        // the same flag before filling them.
        if (showTrajectory)
        {
            for (int k = 0; k < numOfTrajectoryPoints; k++)
            {
                GameObject point = Instantiate(TrajectoryPointPrefeb);
                point.GetComponent<Renderer>().enabled = false;
                trajectoryPoints.Add(point);
            }
        }
        //Set Archer's hand
        basicrightHandXPos = rightHand.transform.position.x;
        //Set bowstring
        bowstring = GetComponent<LineRenderer>();
        // Three vertices: the top and bottom ends stay fixed and the middle one follows the hand,
        // with 1.66 as the drawn rest position and 1.95 putting it in line with the ends.
        bowstring.SetVertexCount(3);
        bowstring.sortingOrder = 3;
        bowstring.SetPosition(0, new Vector3(1.95f, 1.31f, 0));
        bowstring.SetPosition(1, new Vector3(1.66f, 0, 0));
       bowstring.SetPosition(2, new Vector3(1.95f, -1.22f, 0));
        rect = new Rect(transform.position.x - 5, transform.position.y - 5, 10f, 10f);
    }

    void OnMouseDown()
    {
        //Capture the first Tapping Position
        Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
        startPoint = new Vector2(temp.x, temp.y);
    }

    void OnMouseDrag()
    {
        arrow.SetActive(true);
        //while dragging, calculate an angle for the archer
        Vector3 temp = cam.ScreenToWorldPoint(Input.mousePosition);
        Vector2 direction = new Vector2(temp.x, temp.y);
        // Aim points from the current pointer back to the press point, so dragging left and down
        // aims right and up; e.g. start (0,0) and pointer (-2,-1) give direction (2,1), about 26.6
        // degrees.
        direction = new Vector2(startPoint.x - direction.x, startPoint.y - direction.y);
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
       

        // Outside [minAngle, maxAngle] the body keeps its last rotation and directionVector keeps
        // its last valid value, which is zero until a drag first lands in range.
        if (angle >= minAngle && angle <= maxAngle)
        {
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            directionVector = direction;
            directionVector.Normalize();
        }
        //Capture current mouse position
        endPoint = new Vector2(temp.x, temp.y);
        //Calculate the power while dragging
        Vector2 distance = startPoint - endPoint;
        // Drags longer than 4 units count as 4, so power peaks at 4 × 320 = 1280.
        distance = Vector2.ClampMagnitude(distance, 4);
        
        power = distance.magnitude * 320f;
        
        // The hand and the string middle move back by power/900, up to about 1.42 units at full
        // power, so the hand x goes from 0.28 to about -1.14.
        rightHand.transform.localPosition = new Vector2(0.28f - power / 900, 0f);
        bowstring.SetPosition(1, new Vector3(1.66f - power / 900, 0, 0));
        if (showTrajectory)
        {
            // The velocity that releasing here gives the arrow: OnMouseUp's force over its mass, for one step.
            setTrajectoryPoints(departurePoint.position, directionVector * distance.magnitude * power / bulletMass * Time.fixedDeltaTime);
        }
    }

    void OnMouseUp()
    {
        arrow.SetActive(false);

        //Calculate the direction vector by last position of mouse
        // Uses endPoint from the last drag, not the release position.
        Vector2 distance = startPoint - endPoint;
        distance = Vector2.ClampMagnitude(distance, 4);
        
        //Generate a bullet
        GameObject generatedArrow = Instantiate(bullets[0], departurePoint.transform.position, transform.rotation);        
        //Apply force to the generated bullet
        generatedArrow.GetComponent<Rigidbody2D>().AddForce(directionVector * distance.magnitude * power);

        //Archer's hand and bowstring lihe in fixed direction
        rightHand.transform.localPosition = new Vector2(0.28f, 0f);
        bowstring.SetPosition(1, new Vector3(1.95f, 0, 0));
        foreach (GameObject point in trajectoryPoints)
        {
            point.GetComponent<Renderer>().enabled = false;
        }

        // arrowSound needs at least one clip; Random.Range gives 0 for an empty array, and there
        // is no element to index.
        int j = Random.Range(0, arrowSound.Length);
        AudioSource.PlayClipAtPoint(arrowSound[j], transform.position);
    }

    //Trajectory
    void setTrajectoryPoints(Vector3 pStartPosition, Vector3 pVelocity)
    {
        // Places preview points along the drag-free projectile path using only the speed and
        // direction of pVelocity, with gravity taken from the magnitude of Physics2D.gravity;
        // points sit at z = 2.
        float velocity = pVelocity.magnitude;
        float angle = Mathf.Rad2Deg * (Mathf.Atan2(pVelocity.y, pVelocity.x));
        float time = 0;
        // Sampling starts at t = 0.1 s, not 0, and steps by 0.1 s, so with 30 points the last one
        // is at t = 3.0 s.
        time += 0.1f;
        for (int i = 0; i < numOfTrajectoryPoints; i++)
        {
            float x = velocity * time * Mathf.Cos(angle * Mathf.Deg2Rad);
            float y = velocity * time * Mathf.Sin(angle * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * time * time / 2.0f);
            Vector3 pos = new Vector3(pStartPosition.x + x, pStartPosition.y + y, 2);
            trajectoryPoints[i].transform.position = pos;
            trajectoryPoints[i].GetComponent<Renderer>().enabled = true;
            time += 0.1f;
        }
    }
}
