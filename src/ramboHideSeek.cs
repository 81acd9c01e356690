/*
 * Drives an NPC that hides in a bush and runs between waypoints when the player presses the action
 * button nearby. Two counters act as step machines. iAnimRembo picks the animation (idle, alert,
 * run), and iInfoGUI opens and closes an info panel. Update, the trigger callbacks and RamboAnim
 * move the counters on, and Animation plays the matching trigger once per step. The NPC steers
 * toward the current waypoint every frame but only moves while more than 2 units away.
 */
using UnityEngine;
using System.Collections;

public class ramboHideSeek : MonoBehaviour
{
    [Header("Do Once")]
    public int iInfoGUI;
    public int iAnimRembo;

    [Header("Wait Time")]
    public float fWait;

    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;

    [Header("Animation")]
    public Animator aInfoOut;
    public Animator aNpcRembo;
    public Animator aBush;

    [Header("Rambo")]
    public Transform tTriggerRambo;
    public Transform tNpcRembo;
    public GameObject goRamboSkin;
    public GameObject goLeafExplode;

    [Header("Rambo Movement")]
    public float fSpeedCurrent;
    private float fSpeed;
    public float fRotateSpeed;

    [Header("Rambo Rotate")]
    private Vector3 vRelativePosition;
    private Quaternion qRotation;

    [Header("Distance to Waypoint Node")]
    public float fDistance;
    public bool isRun;

    [Header("Game Object Tag")]
    public string sTriggerName;
   
    [Header("Player Trigger")]
    public bool isInsideTrigger;
    public bool isTriggerAuto;
    bool isHide;

    [Header("Waypoint Node")]
    public int iWaypointSwitch;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;

    [Header("Particle Jump")]
    public Transform tSmokeJump;
    public GameObject goSmokeJump;
    public GameObject goSmokeWalk;

    [Header("Total waypoint")]
    public int iWaypointSwitchFinal;
    // Use this for initialization
    void Start () {
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
        
    }
	
	// Update is called once per frame
	void Update () {
        // The press flag only clears while the button is up, so each press is handled once.
        if (!sPlayerController.doAction)
        {
            isPressedOnce = false;
        }

        if (isInsideTrigger && sPlayerController.doAction && !isPressedOnce)
        {
            // Pressing while hidden shows the NPC again, activates the leaf burst, and stops the
            // bush animator after setting it to idle.
            if (isHide)
            {
                goRamboSkin.SetActive(true);
                goLeafExplode.SetActive(true);
                aBush.SetTrigger("BushIdle");
                aBush.enabled = false;
            }
            

            // The index is capped at the last waypoint. The new target takes effect only in
            // RamboAnim.
            if (iWaypointSwitch < tWaypoint.Length - 1)
            {
                iWaypointSwitch++;
            }
            isPressedOnce = true;
            // RamboAnim changes the target only after fWait seconds, so the alert animation plays
            // before the NPC runs off.
            StartCoroutine(RamboAnim());

        }

        if (tCurrentWaypoint != null)
        {
            fDistance = Vector3.Distance(tNpcRembo.position, tCurrentWaypoint.position);
            vRelativePosition = tCurrentWaypoint.position - tNpcRembo.position;
            qRotation = Quaternion.LookRotation(vRelativePosition);
            tNpcRembo.rotation = Quaternion.Slerp(tNpcRembo.rotation, qRotation, fRotateSpeed * Time.deltaTime);
        }

        //Check Waypoint
        if (fDistance < 2)
        {
            // On arrival, state 0 becomes 1. Animation then plays idle and moves to 2, which waits
            // for a press. The running state 6 returns to 0, so idle plays on a following frame.
            if (iAnimRembo == 0)
            {
                iAnimRembo++;
            }
            else if (iAnimRembo == 6)
            {
                iAnimRembo = 0;
            }

            isRun = false;
        }

        
        else
        {
            // When the NPC moves away after the alert (state 4), the state becomes 5. Animation
            // turns that into the run animation and state 6.
            if (iAnimRembo == 4)
            {
                iAnimRembo++;
            }
            isRun = true;
        }

        if (isRun)
        {
            fSpeed = fSpeedCurrent * Time.deltaTime;
            tNpcRembo.Translate(Vector3.forward * fSpeed);
        }
        Animation();

    }

    /// <summary>
    /// Each odd state fires its animator trigger once and steps to the next even state. That state
    /// then waits for Update, RamboAnim or a trigger callback. iInfoGUI works the same way: 1 opens
    /// the panel and 3 closes it.
    /// </summary>
    void Animation()
    {
        switch (iAnimRembo)
        {
            case 1:
                {
                    aNpcRembo.SetTrigger("RemboIdle");
                    goSmokeWalk.SetActive(false);
                    // tTriggerRambo is scaled to 50 while the NPC idles and to zero once it is
                    // alerted.
                    tTriggerRambo.localScale = new Vector3(50,50,50);
                }
                iAnimRembo++;
                break;

            case 3:
                {
                    aNpcRembo.SetTrigger("RemboAlert");
                    goSmokeWalk.SetActive(false);
                    Instantiate(goSmokeJump, tSmokeJump.position, goSmokeJump.transform.rotation);
                    tTriggerRambo.localScale = new Vector3(0,0,0);

                }
                iAnimRembo++;
                break;

            case 5:
                {
                    aNpcRembo.SetTrigger("RemboRun");
                    goSmokeWalk.SetActive(true);
                    
                }
                iAnimRembo++;
                break;
        }

        switch (iInfoGUI)
        {
            case 1:
                aInfoOut.SetTrigger("infoOpen");
                iInfoGUI++;
                break;

            case 3:
                aInfoOut.SetTrigger("infoClose");
                iInfoGUI++;
                break;
        }

    }


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && gameObject.tag == sTriggerName)
        {
            // Entering from 0, or from 4 (closed), opens the panel. Other values are left alone,
            // so an open panel is not reopened.
            if (iInfoGUI == 0)
            {
                iInfoGUI++;
            }
            else if (iInfoGUI == 4)
            {
                iInfoGUI = 0;
                iInfoGUI++;
            }

            
            isInsideTrigger = true;

        }

        if (!isHide)
        {
            if (other.tag == "TriggerRemboHide" && gameObject.tag == sTriggerName)
            {
                isHide = true;
                goRamboSkin.SetActive(false);
                aBush.SetTrigger("BushShake");

            }

        }

        // The auto trigger jumps straight to the running state and retargets the next waypoint at
        // once, with no press and no delay.
        if (other.tag == "TriggerRemboAuto" && gameObject.tag == sTriggerName)
        {
            iAnimRembo = 6;
            isTriggerAuto = true;
            iWaypointSwitch++;
            tCurrentWaypoint = tWaypoint[iWaypointSwitch];
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = false;
            isTriggerAuto = false;
            // Only an open panel (state 2) is moved to closing.
            if (iInfoGUI == 2)
            {
                iInfoGUI++;
            }
        }
        
    }

    IEnumerator RamboAnim()
    {
        aInfoOut.SetTrigger("infoClose");
        
        // Moves idle (2) to alert (3), and an open panel (2) to closing (3). Other states are left
        // as they are.
        if (iAnimRembo == 2)
        {
            iAnimRembo++;
        }

        if (iInfoGUI == 2)
        {
            iInfoGUI++;
        }

        yield return new WaitForSeconds(fWait);

        tCurrentWaypoint = tWaypoint[iWaypointSwitch];

    }

}
