/*
 * Sequences a catch level as a numbered state machine in Update. It runs the fade-in, the GUI
 * alpha, the tutorial and a timed dialog box, then turns the control images on and starts the
 * RemboRunAround run. The target's collider is held off for four seconds after the run starts.
 * When RemboRunAround reports isWin, controls are hidden, one fade-out runs, the cameras swap to a
 * win view with both characters posed, and a fade-in leads to the stage clear prompt. Each state
 * starts the one-second timer by setting isTime and resets it by clearing isTime.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Scene05Manager : MonoBehaviour
{
    #region Do Once
    /// <summary>
    /// A shared once-guard: it gates the dialog request in state 4, is reset there, and is then
    /// reused for the fade-out in state 6.
    /// </summary>
    [Header("Do Once")]
    public int iDoOnce;
    #endregion

    #region Time 
    [Header("Timer")]
    public bool isTime;
    public float fWait;
    public bool isTimesUp;
    #endregion

    #region Scene Switch
    [Header("Scene Switch")]
    public int iSceneSwitch;
    #endregion

    #region Control Joystick
    [Header("Controller Graphic")]
    public GameObject goJoystickBG;
    public GameObject goMobileJoystick;
    public GameObject goJumpButton;
    public GameObject goActionbutton;
    public GameObject pauseButton;
    public GameObject hintButton;
    #endregion

    #region Game Object Tools
    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public AlphaGUI sAlphaGUI;
    public Tutorial sTutorial;
    public dailogWithoutTrigger sDailogWithoutTrigger;
    public RemboRunAround sRemboRunAround;
    #endregion

    #region Character
    [Header("Character")]
    public Transform tCharacterUpin;
    public Transform tCharacterIpin;
    public Transform tCamera;
    public GameObject goRembo;
    #endregion

    #region Game Object
    [Header("Scene05")]
    public GameObject goTapAnywhere;
    public GameObject goStageClear;
    public GameObject goGeneralTutorial;
    public GameObject goDailogWithoutTrigger00;
    public GameObject goWorldCamera;
    public GameObject goWinCamera;
    public Transform tPositionUpin;
    public Transform tPositionIpin;
    public Transform tPositionCamera;
    #endregion

    #region AUDIO
    [Header("Music")]
    public AudioClip remboCatchMusic;
    public AudioClip winningJingle;
    #endregion

    /// <summary>
    /// goRembo's collider starts disabled, so it raises no trigger events until
    /// WaitBeforeEnableCollider re-enables it.
    /// </summary>
    void Start()
    {
        // REMBO COLLIDER OFF
        goRembo.GetComponent<Collider>().enabled = false;

        // PAUSE BUTTON
        pauseButton.SetActive(false);

        // HINT BUTTON
        hintButton.SetActive(false);

        // PLAY MUSIC
        SoundManager.instance.PlayMusic(remboCatchMusic);

        #region Btton Joystick
        // BUTTON JOYSTICK GRAPHIC OFF
        goJoystickBG.GetComponent<Image>().enabled = false;
        goMobileJoystick.GetComponent<Image>().enabled = false;
        goJumpButton.GetComponent<Image>().enabled = false;
        goActionbutton.GetComponent<Image>().enabled = false;
        #endregion

        // TIMER
        isTime = false;

        // GAME START
        StartCoroutine(sFadeEffects.FadeSprite(FadeEffects.FadeType.FadeIn));
    }

    void Update()
    {
        #region Timer
        // TIMER
        if (isTime == true)
        {
            // Counts while isTime is set and flags isTimesUp after one second. Clearing isTime
            // zeroes both on the next frame, which is how states restart the timer.
            fWait += Time.deltaTime;

            if (fWait > 1)
            {
                isTimesUp = true;
            }
        }
        else if (isTime == false)
        {
            fWait = 0;
            isTimesUp = false;
        }
        #endregion

        switch (iSceneSwitch)
        {
            case 0:
                // Step 0 only advances, which delays the checks below by one frame.
                iSceneSwitch += 1;
                break;

            case 1:
                // Waits until the fade square's alpha reads exactly 0, then starts the GUI alpha
                // sequence.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    #region Alpha Color
                    sAlphaGUI.iAlpha = 1;
                    #endregion
                    iSceneSwitch += 1;
                }
                break;

            case 2:
                if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
                {
                    sTutorial.isTutorialOut = true;
                    iSceneSwitch += 1;
                }
                break;

            case 3:
                // After the last tutorial page plus one second, the tutorial is hidden and the
                // timer is cleared, so step 4 waits a fresh second.
                if (sTutorial.iPage == sTutorial.iPageAmount)
                {
                    isTime = true;

                    if (isTimesUp == true)
                    {
                        goGeneralTutorial.SetActive(false);
                        isTime = false;
                        iSceneSwitch += 1;
                    }
                }
                break;

            case 4:
                isTime = true;

                // One second into this step the dialog object is shown and its box requested once.
                // The step ends when the dialog reports isInfoOut as false, which also frees
                // iDoOnce for state 6.
                if (isTimesUp == true)
                {
                    goDailogWithoutTrigger00.SetActive(true);

                    if (iDoOnce == 0)
                    {
                        sDailogWithoutTrigger.isBoxOut = true;
                        iDoOnce += 1;
                    }

                    if (sDailogWithoutTrigger.isInfoOut == false)
                    {
                        #region Do Once
                        iDoOnce = 0;
                        #endregion
                        #region Time
                        isTime = false;
                        #endregion
                        iSceneSwitch += 1;
                    }
                }
                break;

            case 5:
                // The dialog is hidden and the control images enabled on every frame of this step.
                // After another second, the collider delay and the run start together.
                goDailogWithoutTrigger00.SetActive(false);

                #region Btton Joystick
                // BUTTON JOYSTICK GRAPHIC ON
                goJoystickBG.GetComponent<Image>().enabled = true;
                goMobileJoystick.GetComponent<Image>().enabled = true;
                goJumpButton.GetComponent<Image>().enabled = true;
                goActionbutton.GetComponent<Image>().enabled = true;
                #endregion

                // TIMER
                isTime = true;

                if (isTimesUp == true)
                {
                    StartCoroutine(WaitBeforeEnableCollider());
                    sRemboRunAround.isStartRun = true;
                    isTime = false;
                    iSceneSwitch += 1;
                }
                break;

            case 6:
                // Waits for isWin, which RemboRunAround sets in GameWin when the player touches
                // its tagged object.
                if (sRemboRunAround.isWin == true)
                {
                    #region Btton Joystick
                    // BUTTON JOYSTICK GRAPHIC OFF
                    goJoystickBG.GetComponent<Image>().enabled = false;
                    goMobileJoystick.GetComponent<Image>().enabled = false;
                    goJumpButton.GetComponent<Image>().enabled = false;
                    goActionbutton.GetComponent<Image>().enabled = false;
                    #endregion

                    // TIMER
                    isTime = true;

                    // After one second a single fade-out starts. When alpha reads exactly 1,
                    // isTimesUp and fWait are reset while isTime stays on, so step 7 gets a fresh
                    // one-second count. For example, if the fade finishes at 1.4 s, fWait drops to
                    // 0 and step 7 fades in about a second later.
                    if (isTimesUp == true)
                    {
                        // CHECK IF SPRITE FADE IS FULL
                        if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1)
                        {
                            // TIMESUP OFF
                            isTimesUp = false;
                            fWait = 0;

                            // GO TO NEXT LEVEL
                            iSceneSwitch += 1;
                        }
                        else if (iDoOnce == 0)
                        {
                            // SPRITE FADE
                            StartCoroutine(sFadeEffects.FadeSprite(FadeEffects.FadeType.FadeOut));
                            iDoOnce++;
                        }
                    }
                }
                break;

            // All of this repeats every frame until the timer passes one second: the jingle, the
            // camera swap, moving both characters and the camera to their win marks, the WinPose
            // triggers and hiding goRembo.
            case 7:
                // PLAY MUSIC
                SoundManager.instance.PlayJingle(winningJingle);

                // CAMERA
                goWorldCamera.SetActive(false);
                goWinCamera.SetActive(true);

                #region Move and Rotate To Position
                // CHARACTER UPIN POSITION
                tCharacterUpin.position = tPositionUpin.position;
                tCharacterUpin.rotation = tPositionUpin.rotation;
                tCharacterUpin.GetComponent<Animator>().SetTrigger("WinPose");

                // CHARACTER IPIN POSITION
                tCharacterIpin.position = tPositionIpin.position;
                tCharacterIpin.rotation = tPositionIpin.rotation;
                tCharacterIpin.GetComponent<Animator>().SetTrigger("WinPose");

                // CAMERA POSITION
                tCamera.position = tPositionCamera.position;
                tCamera.rotation = tPositionCamera.rotation;
                #endregion

                // REMBO OFF
                goRembo.SetActive(false);

                #region Timer
                isTime = true;
                #endregion

                // After one second a fade-in starts, and step 8 waits for alpha 0.
                if (isTimesUp == true)
                {
                    // SPRITE FADE
                    StartCoroutine(sFadeEffects.FadeSprite(FadeEffects.FadeType.FadeIn));

                    iSceneSwitch += 1;
                }
                break;

            case 8:
                // STAGE CLEAR PART 2
                goStageClear.SetActive(true);
                // Step 9 has no case, so the sequence stops once the fade-in completes.
                goTapAnywhere.SetActive(true);

                // CHECK IF ALPHA ALREADY 0
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    // TIMESUP OFF
                    isTime = false;
                    iSceneSwitch += 1;
                }
                break;
        }
    }

    public IEnumerator WaitBeforeEnableCollider()
    {
        // Waits four real-time seconds, unaffected by Time.timeScale, before the collider is
        // enabled.
        yield return new WaitForSecondsRealtime(4);

        goRembo.GetComponent<Collider>().enabled = true;
    }
}
