/*
 * Runs a short chase in which touching a start-tagged trigger makes an NPC run along waypoints,
 * and touching a finish-tagged trigger afterwards sets a win flag. The start and win flags are
 * static, so a trigger on one instance can drive the movement handled in another instance's
 * Update. Each frame the NPC moves forward at a fixed speed and turns gradually toward its current
 * waypoint. Reaching a waypoint advances the target.
 */
using System.Collections;
using UnityEngine;

public class StartEndAngsa : MonoBehaviour
{
    #region Do Once
    [Header("Do Once")]
    public int iDoOnce;
    #endregion

    #region Time
    [Header("Wait Time")]
    public float fWait;
    #endregion

    #region Game Object
    [Header("Game Object Tag")]
    public string[] sTriggerName;

    [Header("Bool")]
    public bool isStart;
    public bool isWin;

    /// <summary>
    /// Shared by every instance; each instance's Start resets both to false.
    /// </summary>
    public static bool isStartCurrent;
    public static bool isWinCurrent;

    public bool isNotStart;
    #endregion

    #region Animation
    [Header("Animation")]
    public Animator aUpin;
    public Animator aIpin;
    #endregion

    #region Gameobject Ipin
    [Header("Ipin")]
    public Transform tNpcIpin;
    public GameObject goNpcIpin;
    public GameObject goParticle;
    #endregion

    #region Ipin Zigzag Movement
    [Header("Ipin Movement")]
    public float fSpeedCurrent;
    private float fSpeed;
    public float fRotateSpeed;
    #endregion

    #region Ipin Rotate towards Node
    [Header("Ipin Rotate")]
    private Vector3 vRelativePosition;
    private Quaternion qRotation;
    #endregion

    #region Distance to Node
    [Header("Distance to Waypoint Node")]
    public float fDistance;
    #endregion

    #region Waypoint Node
    [Header("Waypoint Node")]
    public int iWaypointSwitch;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;
    #endregion

    void Start()
    {
        // TRIGGER OFF
        isStart = false;
        isWin = false;

        isStartCurrent = false;
        isWinCurrent = false;

        goParticle.SetActive(false);
    }

    void Update()
    {
        // Mirrors the shared flags into per-instance fields every frame, so the movement check
        // reads the latest trigger result.
        isStart = isStartCurrent;
        isWin = isWinCurrent;

        // CHECK CONDITION
        if (isNotStart == false && isStart == true && isWin == false)
        {
            // CHECK CONDITION
            goNpcIpin.gameObject.GetComponent<BoxCollider>().isTrigger = true;

            #region Character Waypoint Movement
            // Scales speed by frame time, so fSpeedCurrent 6 at 60 fps gives 0.1 units per frame.
            fSpeed = fSpeedCurrent * Time.deltaTime;
            #endregion
            #region Pipo Movement
            // MOVE
            tNpcIpin.Translate(Vector3.forward * fSpeed);
            #endregion

            #region Pipo Rotation
            // KEEP DISTANCE
            if (tCurrentWaypoint != null)
            {
                #region BAD
                // Only refreshed while a waypoint is set; otherwise fDistance keeps its previous
                // or Inspector value.
                fDistance = Vector3.Distance(tNpcIpin.position, tCurrentWaypoint.position);
                vRelativePosition = tCurrentWaypoint.position - tNpcIpin.position;
                qRotation = Quaternion.LookRotation(vRelativePosition);
                // Slerping by fRotateSpeed * deltaTime covers a fraction of the remaining angle
                // each frame, so the NPC curves toward the node instead of snapping.
                tNpcIpin.rotation = Quaternion.Slerp(tNpcIpin.rotation, qRotation, fRotateSpeed * Time.deltaTime);
                #endregion
            }
            #endregion

            #region Node
            // IPIN WAYPOINT NODE
            if (fDistance < 2)
            {
                // WAYPOINT SWITCH
                if (iWaypointSwitch < 1)
                {
                    // REPEAT
                    iWaypointSwitch += 1;
                }

                // The index is capped at 1: starting at 0, reaching node 0 switches to node 1,
                // which then stays the target, so tWaypoint needs at least two entries.
                tCurrentWaypoint = tWaypoint[iWaypointSwitch];
            }
            #endregion
        }
    }

    #region Ipin Animation
    /// <summary>
    /// Sets the target waypoint before raising the start flag, so Update has a node to steer toward
    /// on its first moving frame.
    /// </summary>
    IEnumerator IpinAnim()
    {
        // WAYPOINT NODE
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];

        // CHECK CONDITION
        isStartCurrent = true;

        // ANIMATION START RUN
        aIpin.SetTrigger("RunScared");

        goParticle.SetActive(true);

        yield return new WaitForSeconds(fWait);
    }
    #endregion

    private void OnTriggerEnter(Collider other)
    {
        #region ENABLE ANIMATION START RUN
        // Tag at index 0 starts the run and tag at index 1 finishes it, so sTriggerName needs two
        // entries.
        if (other.tag == "Player" && this.gameObject.tag == sTriggerName[0])
        {
            // START RUN
            StartCoroutine(IpinAnim());
        }
        #endregion

        #region GO TO NEXT LEVEL
        // A finish only counts after a start, since isStartCurrent must already be true.
        if (other.tag == "Player" && this.gameObject.tag == sTriggerName[1] && isStartCurrent == true)
        {
            isWinCurrent = true;
            goParticle.SetActive(false);
        }
        #endregion
    }
}
