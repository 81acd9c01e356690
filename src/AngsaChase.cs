/*
 * Moves an NPC along a route of waypoints once isGameStart is true. Awake builds the route from
 * the children of wayPointHolder, and Start aims at the waypoint at index iWaypointSwitch. Each
 * Update then pushes the NPC forward along its own facing and turns it toward the current
 * waypoint, moving on to the next waypoint within 2 units. Entering a "TriggerJump" collider plays
 * the jump animation and spawns smoke, and leaving any trigger clears isJump.
 */
using UnityEngine;

public class AngsaChase : MonoBehaviour {

    [Header("Bool")]
    public bool isGameStart;
    public bool isJump;

    [Header("Animation")]
    public Animator aNpcAngsa;

    [Header("Angsa")]
    public Transform tNpcAngsa;

    [Header("Particle Jump")]
    public Transform tSmokeJump;
    public GameObject goSmokeJump;
    public GameObject goSmokeWalk;

    [Header("Angsa Movement")]
    public float fSpeedUp;
    public float fSpeedNormal;
    public float fSpeedCurrent;
    private float fSpeed;
    public float fRotateSpeed;

    [Header("Angsa Rotate")]
    Vector3 vRelativePosition;
    Quaternion qRotation;

    [Header("Distance to Waypoint Node")]
    public float fDistance;

    [Header("Game Object Tag")]
    public string[] sTriggerName;

    [Header("Waypoint Node")]
    public int iWaypointSwitch;
    public GameObject wayPointHolder;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;

    [Header("Total waypoint")]
    public int iWaypointSwitchFinal;
    

    // Use this for initialization
    void Awake()
    {
        aNpcAngsa = this.gameObject.GetComponent<Animator>();
        tNpcAngsa = this.gameObject.GetComponent<Transform>();
        // Route order follows the order of the holder's children in the hierarchy. An empty holder
        // gives an empty array, so the index lookup in Start throws.
        tWaypoint = new Transform[wayPointHolder.gameObject.transform.childCount];
        //Waypoint Node Auto Detect
        for (int i = 0; i < tWaypoint.Length; i++)
        {
            tWaypoint[i] = wayPointHolder.transform.GetChild(i).gameObject.transform;
        }
        //End
    }
	void Start () {
        isGameStart = false;
        iWaypointSwitchFinal = tWaypoint.Length;
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];
        // This replaces any speed set in the Inspector. At 110 units per second and 50 frames per
        // second, the NPC covers 2.2 units a frame.
        fSpeedCurrent = 110.0f;
	}
	
	// Update is called once per frame
	void Update () {
        
        if (isGameStart)
        {
            //Move Enemy
            fSpeed = fSpeedCurrent * Time.deltaTime;
            tNpcAngsa.Translate(Vector3.forward * fSpeed);
            //End

            if (tCurrentWaypoint != null)
            {
                fDistance = Vector3.Distance(tNpcAngsa.position, tCurrentWaypoint.position);
                vRelativePosition = tCurrentWaypoint.position - tNpcAngsa.position;
                qRotation = Quaternion.LookRotation(vRelativePosition);
                // Each frame, Slerp covers only the fraction fRotateSpeed * deltaTime of the turn,
                // so the NPC turns in an arc. A fraction of 1 or more snaps it straight to the
                // target.
                tNpcAngsa.rotation = Quaternion.Slerp(tNpcAngsa.rotation, qRotation, fRotateSpeed * Time.deltaTime);
            }
            //Check Waypoint
            if (fDistance < 2)
            {
                // The index stops at the last element: with 5 waypoints it stops at 4. After that,
                // the NPC keeps steering at the final waypoint.
                if (iWaypointSwitch < iWaypointSwitchFinal - 1)
                {
                    iWaypointSwitch = iWaypointSwitch + 1;
                }
                tCurrentWaypoint = tWaypoint[iWaypointSwitch];
            }

        }

    }
       
    void OnTriggerEnter(Collider other)
    {

        // Both tags must match, so only objects tagged "Angsa" react to jump triggers.
        if (other.tag == "TriggerJump" && this.gameObject.tag == "Angsa")
        {
            //Action
            aNpcAngsa.SetTrigger("AngsaJump");
            Instantiate(goSmokeJump, tSmokeJump.position, goSmokeJump.transform.rotation);
            isJump = true;
            //End
        }
    }

    void OnTriggerExit(Collider other)
    {
        isJump = false;
    }

}
