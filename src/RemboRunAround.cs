/*
 * Drives a non-player character through a scripted start. Once isStartRun is set, it plays an
 * alert with a jump smoke puff, waits fWait, then runs forward while steering toward a looping
 * list of waypoints. iAnimRembo is a step counter shared by two members: the RamboAnim coroutine
 * moves it to the odd steps, and Animation plays each odd step once and moves it on. When the
 * player touches an object with the configured tag, GameWin stops the run and sets isWin, which
 * freezes Update and is read by the scene manager.
 */
using System.Collections;
using UnityEngine;

public class RemboRunAround : MonoBehaviour
{
    #region Do Once
    [Header("Do Once")]
    public int iDoOnce;
    #endregion

    #region Time / Wait Time
    [Header("Wait Time")]
    public float fWait;
    #endregion

    #region Rembo
    [Header("Animation")]
    public Animator aNpcRembo;

    [Header("RemboSwitch")]
    public int iAnimRembo;

    [Header("Rambo")]
    public Transform tTriggerRambo;
    public Transform tNpcRembo;
    #endregion

    #region Particle jump effect
    [Header("Particle Jump")]
    public Transform tSmokeJump;
    public GameObject goSmokeJump;

    public GameObject goSmokeWalk;
    #endregion

    #region Rambo Movement
    [Header("Rambo Movement")]
    public float fSpeedCurrent;
    private float fSpeed;
    public float fRotateSpeed;
    #endregion

    #region Distance to Node
    [Header("Rambo Rotate")]
    private Vector3 vRelativePosition;
    private Quaternion qRotation;
    #endregion

    #region Distance to Node
    [Header("Distance to Waypoint Node")]
    public float fDistance;
    #endregion

    #region Game Object
    private bool isRun;

    public bool isStartRun;
    public bool isWin;

    [Header("Game Object Tag")]
    public string sTriggerName;
    #endregion

    #region Waypoint Node
    [Header("Waypoint Node")]
    public int iWaypointSwitch;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;
    [Header("Total waypoint")]
    public int iWaypointSwitchFinal;
    #endregion

    void Start()
    {
        // BOOLEAN OFF
        isWin = false;
        isRun = false;

        // WAYPOINT NODE
        iWaypointSwitchFinal = tWaypoint.Length;
        // The inspector value of iWaypointSwitch is the starting waypoint, so it must be a valid
        // index into tWaypoint.
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];
    }

    void Update()
    {
        // BOOLEAN OFF
        if (isWin == false)
        {
            #region Rembo Animation
            // A new RamboAnim coroutine starts on every frame this stays true, and each one clears
            // it after fWait. The == 0 and == 2 guards inside it let each stage advance only once.
            if (isStartRun == true)
            {
                // GO TO RAMBO ANIM
                StartCoroutine(RamboAnim());
            }
            #endregion

            #region Rembo Movement
            // Clearing iDoOnce while running lets the idle branch below run once as soon as isRun
            // turns false.
            if (isRun == true)
            {
                // DO ONCE / TO AVOID FROM GOING TO REMBO ANIM
                iDoOnce = 0;

                #region Rembo Waypoint Movement
                fSpeed = fSpeedCurrent * Time.deltaTime;
                #endregion
                #region Rembo Movement
                // Movement is along the object's own forward axis; the steering below only turns
                // it, so it curves toward the waypoint rather than heading straight at it.
                tNpcRembo.Translate(Vector3.forward * fSpeed);
                #endregion
                #region Rembo Rotation
                if (tCurrentWaypoint != null)
                {
                    #region BAD
                    // fDistance is only refreshed while a waypoint is set; otherwise the arrival
                    // check uses the last value.
                    fDistance = Vector3.Distance(tNpcRembo.position, tCurrentWaypoint.position);
                    vRelativePosition = tCurrentWaypoint.position - tNpcRembo.position;
                    qRotation = Quaternion.LookRotation(vRelativePosition);
                    // Turns by a fraction fRotateSpeed × deltaTime of the remaining angle each
                    // frame. For example, 2 at 60 fps closes about 3% of the gap per frame.
                    tNpcRembo.rotation = Quaternion.Slerp(tNpcRembo.rotation, qRotation, fRotateSpeed * Time.deltaTime);
                    #endregion
                }
                #endregion
                #region Node
                // NPC REMBO WAYPOINT NODE
                if (fDistance < 2)
                {
                    // WAYPOINT SWITCH
                    if (iWaypointSwitch < iWaypointSwitchFinal)
                    {
                        // REPEAT
                        iWaypointSwitch += 1;
                    }

                    // Within 2 units the target moves to the next waypoint and wraps after the
                    // last. With 4 waypoints, index 3 becomes 4, which equals the count, so it
                    // resets to 0.
                    if (iWaypointSwitch == iWaypointSwitchFinal)
                    {
                        iWaypointSwitch = 0;
                    }

                    tCurrentWaypoint = tWaypoint[iWaypointSwitch];
                }
                #endregion
            }
            else if (iDoOnce == 0)
            {
                // Resets the step counter so a later isStartRun replays the alert and run
                // sequence.
                iAnimRembo = 0;
                aNpcRembo.SetTrigger("RemboIdle");

                goSmokeWalk.SetActive(false);

                iDoOnce += 1;
            }
            #endregion

            // CHECK ANIMATION
            Animation();
        }
    }

    void Animation()
    {
        // Only steps 1 and 3 do anything. Each plays once and advances to the even step after it,
        // which waits for RamboAnim.
        switch (iAnimRembo)
        {
            #region Instantiate jump when alerrt
            case 1:
                aNpcRembo.SetTrigger("RemboAlert");

                goSmokeWalk.SetActive(false);

                // Spawns a fresh copy of the jump smoke prefab at the marker each time step 1 is
                // reached.
                Instantiate(goSmokeJump, tSmokeJump.position, goSmokeJump.transform.rotation);

                iAnimRembo += 1;
                break;
            #endregion
            #region Instantiate run when behind
            case 3:
                aNpcRembo.SetTrigger("RemboRun");

                goSmokeWalk.SetActive(true);

                iAnimRembo += 1;
                break;
                #endregion
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        #region Game Win
        // This object's own tag must equal sTriggerName, so the same script on objects with other
        // tags ignores the player.
        if (other.tag == "Player" && this.gameObject.tag == sTriggerName)
        {
            // DESTROY GAMEOBJECT & ANIMATION
            StartCoroutine(GameWin());
        }
        #endregion
    }

    #region Game Win
    /// <summary>
    /// Setting isWin stops Update entirely, so no further steps or movement run; the idle pose
    /// follows after fWait.
    /// </summary>
    IEnumerator GameWin()
    {
        // REMBO STOP RUNNING
        isRun = false;

        // WIN
        isWin = true;

        aNpcRembo.SetTrigger("RemboAlert");

        yield return new WaitForSeconds(fWait);

        aNpcRembo.SetTrigger("RemboIdle");

        goSmokeWalk.SetActive(false);
    }
    #endregion

    #region Rembo Animation
    IEnumerator RamboAnim()
    {
        // StartCoroutine runs up to the first yield immediately, so step 1 is already set when
        // Animation is called in the same Update.
        if (iAnimRembo == 0)
        {
            iAnimRembo += 1;
        }

        yield return new WaitForSeconds(fWait);

        // After fWait, step 2 (left by Animation) becomes 3 and running begins; the next Animation
        // call plays the run.
        if (iAnimRembo == 2)
        {
            iAnimRembo += 1;
        }

        isRun = true;

        isStartRun = false;
    }
    #endregion
}
