/*
 * Tracks the player's hearts and reacts to tagged trigger volumes. Entering a damage volume shakes
 * the camera and plays a hit sound and heart animation, but the heart is only taken away on
 * leaving it. A heal volume adds a heart, and a third tag drains one heart per heart animator. Two
 * counters are kept: iHeart for display, and iHeartInternal one above it. Update clamps both every
 * frame and derives isHeartFull and isHeartZero from them. isShow, isHit and iHeart are shared
 * with the scene manager, which toggles the heart display and consumes isHit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    #region Player
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isSpecialController;
    #endregion

    #region Do Once
    [Header("Do Once")]
    public int iDoOnce;
    #endregion

    #region Game Object
    [Header("Game Object Tag")]
    public string[] sTriggerName;

    [Header("Gameobject")]
    public GameObject[] goHeart;

    [Header("Game Object Button and Info")]
    public bool isShow;

    public bool isInsideTrigger;
    public bool isHeartFull;
    public bool isHeartZero;
    public bool isHit;
    #endregion

    #region Animation
    [Header("Animation")]
    public Animator[] aHearts;
    public Animator aUpin;
    #endregion

    #region Heart Counting
    [Header("HeartCount")]
    public int iHeart;
    public int iHeartAmount;
    /// <summary>
    /// Runs one ahead of iHeart. With iHeartAmount 3 it starts at 4, so four damage exits take it
    /// 4, 3, 2, 1, 0 and the fall happens on the fourth, one exit after iHeart has reached 0.
    /// </summary>
    private int iHeartInternal;
    #endregion

    #region AUDIO
    [Header("AUDIO")]
    public AudioClip playerHitSound;
    #endregion

    #region Camera Shake
    [Header("Camera")]
    public Transform tCamera;
    public float fAmountShake;
    #endregion

    /// <summary>
    /// Both counters start full, and the controller is looked up by tag here, so an object tagged
    /// Player carrying a PlayerController must exist when the scene starts.
    /// </summary>
    private void Start()
    {
        // GET HEART AMOUNT AND CONVERT TO INTERGER
        iHeart = iHeartAmount;

        // GET HEART AMOUNT INTERNAL
        iHeartInternal = iHeartAmount + 1;

        // GET PLAYER CONTROLLER
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    private void Update()
    {
        // BOOLEAN UI
        if (isShow == true)
        {
            // Only the first three heart objects are toggled. Because this runs every frame, an
            // isShow value set by another script takes effect on the next frame.
            goHeart[0].SetActive(true);
            goHeart[1].SetActive(true);
            goHeart[2].SetActive(true);
        }

        else if (isShow == false)
        {
            goHeart[0].SetActive(false);
            goHeart[1].SetActive(false);
            goHeart[2].SetActive(false);
        }

        // BOOLEAN HEART
        if (iHeart >= iHeartAmount)
        {
            isHeartFull = true;
            // Holds iHeart at iHeartAmount, so any count above the cap is discarded.
            iHeart = iHeartAmount;
        }
        else
        {
            isHeartFull = false;
        }

        // LIVES >= 0
        if (iHeart <= 0)
        {
            // Damage exits can push iHeart below zero; it is pulled back to 0 here on the
            // following frame.
            iHeart = 0;
        }

        // LIVES INTERNAL >= 0
        if (iHeartInternal <= 0)
        {
            iHeartInternal = 0;
            // isHeartZero is recomputed every frame from the internal counter, overriding whatever
            // a trigger assigned in between.
            isHeartZero = true;
        }
        else
        {
            isHeartZero = false;
        }

        // CHARACTOR FALL DOWN
        if (isHeartZero == true)
        {
            // DISABLE PLAYER CONTROLLER
            sPlayerController.enabled = false;

            // While isHeartZero holds, this runs every frame, so the controller is disabled and
            // the fall trigger set again on each frame.
            aUpin.SetTrigger("FallDown");
        }

        // LIVES INTERNAL <= ?
        if (iHeartInternal > iHeartAmount + 1)
        {
            // Heal entries raise the internal counter every time; this keeps it no higher than
            // iHeartAmount + 1.
            iHeartInternal = iHeartAmount + 1;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        #region HEART DAMAGE
        // HEART DAMAGE
        if (other.tag == sTriggerName[0] && this.gameObject.tag == "Player")
        {
            isInsideTrigger = true;

            // SHAKE CAMERA
            StartCoroutine(ShakeCamera(0f));

            // aHearts is indexed with the current count, because iHeart is only lowered later, on
            // exit.
            if (isInsideTrigger == true && iDoOnce == 0)
            {
                // PLAY AUDIO
                SoundManager.instance.PlaySound(playerHitSound);

                // PLAY ANIMATION
                aHearts[iHeart].SetTrigger("HeartDamage");

                // DO ONCE
                iDoOnce += 1;
            }
        }
        #endregion

        #region HEART HEAL
        // HEART HEAL
        if (other.tag == sTriggerName[1] && this.gameObject.tag == "Player")
        {
            // TRIGGER BOOL
            isInsideTrigger = true;

            // CHECK IF IS INSIDE TRIGGER, IS HEART EMPTY AND HEART ANIMATION IS READY
            if (isInsideTrigger == true && iHeart < iHeartAmount && iDoOnce == 0)
            {
                // HEART INTERNAL
                if (iHeartInternal > 0)
                {
                    // The display counter rises only while the internal one is above zero, but the
                    // internal one rises either way. A heal at internal 0 therefore restores the
                    // internal counter without adding a visible heart, and the animation uses the
                    // updated index.
                    iHeart += 1;
                }
                iHeartInternal += 1;

                // PLAY ANIMATION
                aHearts[iHeart].SetTrigger("HeartHeal");

                // DO ONCE
                iDoOnce += 1;
            }
        }
        #endregion

        #region HEART ZERO
        // HEART ZERO
        if (other.tag == sTriggerName[2] && this.gameObject.tag == "Player")
        {
            // TRIGGER BOOL
            isHeartZero = true;

            // SHAKE CAMERA
            StartCoroutine(ShakeCamera(0f));

            // Takes one heart and one internal heart per heart animator, playing a sound and a
            // damage animation for each, so the amount lost equals aHearts.Length.
            for (int i = 0; i < aHearts.Length; i++)
            {
                // LIVES
                iHeart -= 1;

                // LIVES INTERNAL
                iHeartInternal -= 1;

                // PLAY AUDIO
                SoundManager.instance.PlaySound(playerHitSound);

                // PLAY ANIMATION
                aHearts[i].SetTrigger("HeartDamage");
            }
        }
        #endregion
    }

    /// <summary>
    /// Runs for every collider that leaves, tagged or not, so any exit clears the once-guard. Only
    /// a damage-tagged exit lowers the counters and raises isHit for the scene manager.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        // EXIT TRIGGER
        isInsideTrigger = false;

        // DO ONCE
        iDoOnce = 0;

        #region Heart Damage
        // LIVES & LIVES INTERNAL
        if (other.tag == sTriggerName[0])
        {
            iHeart -= 1;
            iHeartInternal -= 1;
            isHit = true;
        }
        #endregion
    }

    #region Shaking Camera
    /// <summary>
    /// Each step adds a random offset within fAmountShake to the current position, so the offsets
    /// accumulate. It waits fTime between steps (0 here, so the next frame) until 0.5 seconds of
    /// deltaTime have passed, then restores the position saved at the start.
    /// </summary>
    IEnumerator ShakeCamera(float fTime)
    {
        float fT = 0f;
        Vector3 vCameraPos = tCamera.position;

        while (fT < 0.5)
        {
            fT += Time.deltaTime;

            Vector2 vShakePos = Random.insideUnitCircle * fAmountShake;
            tCamera.position = new Vector3(tCamera.position.x + vShakePos.x, tCamera.position.y + vShakePos.y, tCamera.position.z);

            yield return new WaitForSeconds(fTime);
		}
        tCamera.position = vCameraPos;
    }
    #endregion
}
