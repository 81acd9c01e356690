/*
 * Sequences one chase level as a numbered state machine advanced in Update. It moves through the
 * fade-in, the GUI alpha and the tutorial pages, then enables controls and the heart display. When
 * StartEndAngsa signals the start, the barn doors open and the chasers are released. During the
 * chase it raises chaser speeds when PlayerHealth reports a hit, and on heart loss it stops the
 * chasers and opens a loader. On a win it hides controls, fades out, stages a win pose and fades
 * back in. Several states share a one-second timer: setting isTime starts it, and clearing isTime
 * resets it on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene04Manager : MonoBehaviour
{
    #region Do Once
    /// <summary>
    /// There are two separate once-guards: iDoOnce for the fade-out in state 6, and doOnce for
    /// enabling controls in state 4.
    /// </summary>
    [Header("Do Once")]
    public int iDoOnce;
    public int doOnce;
    #endregion

    #region Character
    [Header("Character")]
    public Transform tCharacterUpin;
    public Transform tCharacterIpin;
    public Transform tCamera;
    #endregion

    #region Time 
    [Header("Timer")]
    public bool isTime;
    /// <summary>
    /// Seconds accumulated while isTime is set; isTimesUp turns true once this passes 1.
    /// </summary>
    public float fWait;
    public bool isTimesUp;
    #endregion

    #region Scene Switch
    /// <summary>
    /// Holds the current step. Steps 0 to 8 have cases; step 9 has none, so the sequence ends
    /// there.
    /// </summary>
    [Header("Scene Switch")]
    public int iSceneSwitch;
    public GameObject pauseButton;
    #endregion

    #region Control Joystick
    [Header("Controller Graphic")]
    public GameObject goJoystickBG;
    public GameObject goMobileJoystick;
    public GameObject goJumpButton;
    public GameObject goActionbutton;
    #endregion

    #region Game Object Tools
    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public AlphaGUI sAlphaGUI;
    public Tutorial sTutorial;
    public PlayerHealth sPlayerHealth;
    public StartEndAngsa sStartEnd;
    public ThirdPersonCamera_Bandicoot sThirdPersonCamera;
    public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;
    public AngsaChase[] sAngsaChase;
    #endregion
    #region Game Object
    [Header("Scene04")]
    public GameObject goTapAnywhere;
    public GameObject goStageClear;
    public GameObject goLoadQuesLevel;
    public GameObject goGeneralTutorial;
    public GameObject goStartPosition;
    public GameObject goEndPosition;
    public Transform tPositionUpin;
    public Transform tPositionIpin;
    public Transform tPositionCamera;
    #endregion

    #region 3D Props
    [Header("3D PROPS")]
    public GameObject barnDoorLeft;
    public GameObject barnDoorRight;
    #endregion

    #region AUDIO
    [Header("AUDIO")]
    public AudioClip angsaChaseMusic;
    public AudioClip winningJingle;
    public AudioClip barnDoorSound;
    public AudioClip geeseStuckAmbience;
    public AudioClip geeseRunAmbience;
    #endregion

    /// <summary>
    /// Leaves the controls, pause button and heart display hidden, and starts the fade-in that
    /// state 1 waits on.
    /// </summary>
    void Start()
    {
        // AUDIO
        SoundManager.instance.PlayAmbience(geeseStuckAmbience);

        // PAUSE BUTTON
        pauseButton.SetActive(false);

        // PAUSE MUSIC
        SoundManager.instance.PauseMusic(false);
        SoundManager.instance.PlayMusic(angsaChaseMusic);

        // BUTTON JOYSTICK GRAPHIC OFF
        goJoystickBG.GetComponent<Image>().enabled = false;
        goMobileJoystick.GetComponent<Image>().enabled = false;
        goJumpButton.GetComponent<Image>().enabled = false;
        goActionbutton.GetComponent<Image>().enabled = false;

        // PLAYER GUI OFF
        sPlayerHealth.isShow = false;

        // TIMER OFF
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
            // The timer runs before the switch. A state that sets isTime starts counting on the
            // next frame, and clearing isTime zeroes it on the next frame too.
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
            // Step 0 only advances, which delays the checks below by one frame.
            case 0:
                iSceneSwitch += 1;
                break;

            case 1:
                // Waits until the fade square's alpha reads exactly 0, then starts the GUI alpha
                // sequence by setting iAlpha to 1.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    sAlphaGUI.iAlpha = 1;
                    iSceneSwitch += 1;
                }
                break;

            case 2:
                // Proceeds once AlphaGUI has moved iAlpha to 2 and its first colour is fully
                // transparent.
                if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
                {
                    sTutorial.isTutorialOut = true;
                    iSceneSwitch += 1;
                }
                break;

            case 3:
                // On the last tutorial page the timer starts, and once it passes one second the
                // tutorial is hidden. isTime is left on here; state 4 clears it.
                if (sTutorial.iPage == sTutorial.iPageAmount)
                {
                    isTime = true;

                    if (isTimesUp == true)
                    {
                        goGeneralTutorial.SetActive(false);
                        iSceneSwitch += 1;
                    }
                }
                break;

            case 4:
                isTime = false;

                // doOnce keeps the pause button and control images from being re-enabled every
                // frame. The heart display flag is simply reassigned each frame.
                if (doOnce < 1)
                {
                    doOnce++;

                    // PAUSE BUTTON
                    pauseButton.SetActive(true);

                    #region Btton Joystick
                    // BUTTON JOYSTICK GRAPHIC ON
                    goJoystickBG.GetComponent<Image>().enabled = true;
                    goMobileJoystick.GetComponent<Image>().enabled = true;
                    goJumpButton.GetComponent<Image>().enabled = true;
                    goActionbutton.GetComponent<Image>().enabled = true;
                    #endregion

                }
                
                // PLAYER GUI ON
                sPlayerHealth.isShow = true;

                if (sStartEnd.isStart == true)
                {
                    // The door triggers are set inside the loop, so they are set once per chaser.
                    // Every chaser's isGameStart is raised before the state moves on.
                    for (int i = 0; i < sAngsaChase.Length; i++)
                    {
                        #region Props Animation
                        // CHECK BARN DOORS
                        barnDoorLeft.GetComponent<Animator>().SetTrigger("OpenDoor");
                        barnDoorRight.GetComponent<Animator>().SetTrigger("OpenDoor");
                        #endregion

                        sAngsaChase[i].isGameStart = true;
                    }

                    // AUDIO
                    SoundManager.instance.PlaySound(barnDoorSound);
                    SoundManager.instance.PlayAmbience(geeseRunAmbience);

                    // GO TO NEXT STATE
                    iSceneSwitch += 1;
                }
                break;

            case 5:
                // PlayerHealth raises isHit on each damage exit, after lowering iHeart. For
                // example, with iHeartAmount 3 the first hit leaves 2 and adds fSpeedUp to every
                // chaser; the second leaves 1 and adds fSpeedNormal. isHit is only cleared in
                // these two cases.
                if (sPlayerHealth.isHit == true && sPlayerHealth.iHeart == 2)
                {
                    for (int i = 0; i < sAngsaChase.Length; i++)
                    {
                        sAngsaChase[i].fSpeedCurrent += sAngsaChase[i].fSpeedUp;
                    }

                    sPlayerHealth.isHit = false;
                }

                if (sPlayerHealth.isHit == true && sPlayerHealth.iHeart == 1)
                {
                    for (int i = 0; i < sAngsaChase.Length; i++)
                    {
                        sAngsaChase[i].fSpeedCurrent += sAngsaChase[i].fSpeedNormal;
                    }

                    sPlayerHealth.isHit = false;
                }

                // On heart loss without a win, the chasers stop and the timer runs. Once it passes
                // one second, the loader object and flag are set again on every frame, since this
                // state does not advance on that path.
                if (sPlayerHealth.isHeartZero == true && sStartEnd.isWin == false)
                {
                    for (int i = 0; i < sAngsaChase.Length; i++)
                    {
                        sAngsaChase[i].isGameStart = false;
                    }

                    isTime = true;

                    if (isTimesUp)
                    {
                        goLoadQuesLevel.SetActive(true);
                        sLoadLevelWithoutTrigger.isSceneLoader = true;
                    }
                }

                // A win hides the controls, pause button and hearts, stops the chasers and moves
                // on to the fade-out.
                if (sStartEnd.isWin == true)
                {
                    #region Btton Joystick
                    // BUTTON JOYSTICK GRAPHIC OFF
                    goJoystickBG.GetComponent<Image>().enabled = false;
                    goMobileJoystick.GetComponent<Image>().enabled = false;
                    goJumpButton.GetComponent<Image>().enabled = false;
                    goActionbutton.GetComponent<Image>().enabled = false;
                    #endregion

                    // PAUSE BUTTON
                    pauseButton.SetActive(false);

                    for (int i = 0; i < sAngsaChase.Length; i++)
                    {
                        sAngsaChase[i].isGameStart = false;
                    }

                    // PLAYER GUI OFF
                    sPlayerHealth.isShow = false;

                    // GO TO NEXT STATE
                    iSceneSwitch += 1;
                }
                break;

            case 6:
                // Starts a single fade-out through iDoOnce, then waits for alpha to read exactly 1
                // before hiding the start position.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1)
                {
                    goStartPosition.SetActive(false);

                    // GO TO NEXT STATE
                    iSceneSwitch += 1;
                }
                else if (iDoOnce == 0)
                {
                    // SPRITE FADE
                    StartCoroutine(sFadeEffects.FadeSprite(FadeEffects.FadeType.FadeOut));
                    iDoOnce++;
                }
                break;

            // Everything in this state runs every frame until the timer passes one second. That
            // includes the ambience stop, the jingle, disabling the camera component, moving both
            // characters and the camera to their win marks, and the WinPose triggers.
            case 7:
                // AUDIO
                SoundManager.instance.StopAmbience(geeseRunAmbience);
                SoundManager.instance.PlayJingle(winningJingle);

                // DISABLE THIRD PERSON CONTROLLER
                sThirdPersonCamera.GetComponent<ThirdPersonCamera_Bandicoot>().enabled = false;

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

                // TIME
                isTime = true;

                // After one second a fade-in starts, and step 8 waits for it to finish.
                if (isTimesUp == true)
                {
                    // SPRITE FADE
                    StartCoroutine(sFadeEffects.FadeSprite(FadeEffects.FadeType.FadeIn));

                    // GO TO NEXT STATE
                    iSceneSwitch += 1;
                }
                break;

            case 8:
                // STAGE CLEAR PART 2
                goStageClear.SetActive(true);
                // The stage clear and tap prompts are shown on every frame of step 8. At alpha 0
                // the timer stops and the step becomes 9, ending the sequence.
                goTapAnywhere.SetActive(true);

                // CHECK IF ALPHA ALREADY 0
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    isTime = false;
                    iSceneSwitch += 1;
                }
                break;
        }
    }
}
