/*
 * Runs a scene as a step counter in iSceneSwitch. It fades in and enables the controls, then waits
 * for ramboDetect. It then hides the buttons and shows a second camera target for 3 seconds, and
 * returns the camera to show a dialogue after 1 second. Once the dialogue is done, it restores the
 * buttons and activates the quest trigger, and after the quest dialogue closes it flags
 * LoadLevelWithoutTrigger. Each step sets its own timer length in fWaitTime.
 */
using UnityEngine;

public class scene02_03Manager : MonoBehaviour
{

    public GameObject pauseButton;
    public GameObject hintButton;

    [Header("Do Once")]
    public int iDoOnce;
    public int doOnce;

    [Header("Timer")]
    public bool isTime;
    public float fWait;
    public float fWaitTime;
    public bool isTimesUp;

    [Header("Scene Switch")]
    public int iSceneSwitch;

    [Header("Controller Graphic")]
    public GameObject goJoystickBG;
    public GameObject goMobileJoystick;
    public GameObject goJumpButton;
    public GameObject goActionbutton;

    [Header("Gui Graphic")]
    public GameObject goDailogBox;
    public GameObject goInfoGUI;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public dailogWithoutTrigger sDailogWithoutTrigger;
    public ramboDetect sRamboDetect;
    public ThirdPersonCamera sThirdPersonCamera;
    public dailogTrigger sDailogTrigger;
    public LoadLevelWithoutTrigger sLoadLevelWithoutTrigger;


    [Header("Scene02_03")]
    public Transform[] tCharacterCamera;
    public GameObject gTriggerFriend;
    public GameObject goDailogWithoutTrigger;

    [Header("Scene02_04")]
    public GameObject goQuestTrigger;
    public GameObject goLoadQuestLevel;

    [Header("Music")]
    public AudioClip outsideMusic;


    void Awake()
    {
        SoundManager.instance.PlayMusic(outsideMusic);
        StartCoroutine(sFadeEffects.FadeSprite(FadeEffects.FadeType.FadeIn));
        goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
        iDoOnce = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTime)
        {
            fWait += Time.deltaTime;
            // The threshold is fWaitTime: 3 seconds in step 2, then 1 second in step 3, still 1
            // second in step 5.
            if (fWait > fWaitTime)
            {
                isTimesUp = true;
            }
        }

        else
        {
            fWait = 0.0f;
            isTimesUp = false;
        }

        switch (iSceneSwitch)
        {
            case 0:
                iSceneSwitch++;
                break;

            case 1:
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    // The controls are only enabled once the fade has left the sprite alpha at
                    // exactly 0.
                    goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    iSceneSwitch++;
                }
                break;

            case 2:
                fWaitTime = 3.0f;
                if (sRamboDetect.isRamboDetected)
                {
                    // While the camera shows the second target, the buttons and the friend trigger
                    // stay hidden.
                    hintButton.SetActive(false);
                    pauseButton.SetActive(false);
                    gTriggerFriend.SetActive(false);
                    sThirdPersonCamera.target = tCharacterCamera[1];
                    isTime = true;
                    if (isTimesUp)
                    {
                        // Clearing isTime lets the next Update reset fWait and isTimesUp before
                        // step 3 sets isTime again. Without this, isTimesUp would still be true
                        // and step 3 would fire at once.
                        isTime = false;
                        iSceneSwitch++;
                    }
                }
                break;

            case 3:
                fWaitTime = 1.0f;
                sThirdPersonCamera.target = tCharacterCamera[0];
                isTime = true;
                if (isTimesUp)
                {
                    goDailogWithoutTrigger.SetActive(true);
                    if (iDoOnce == 0)
                    {
                        // iDoOnce opens the dialogue box only once while this step repeats.
                        sDailogWithoutTrigger.isBoxOut = true;
                        iDoOnce++;
                    }
                    if (!sDailogWithoutTrigger.isInfoOut)
                    {
                        goInfoGUI.SetActive(true);
                        iDoOnce = 0;
                        isTime = false;
                        iSceneSwitch++;
                    }

                }
                break;

            case 4:

                // doOnce limits the button restore to one run, so a later step can hide the
                // buttons again.
                if (doOnce < 1)
                {
                    doOnce++;
                    hintButton.SetActive(true);
                    pauseButton.SetActive(true);
                }

                goQuestTrigger.SetActive(true);
                goDailogWithoutTrigger.SetActive(false);

                // The scene moves to step 5 once sDailogTrigger reports its info as out.
                if (sDailogTrigger.isInfoOut)
                {
                    iSceneSwitch++;
                }
                break;

            case 5:
                
                goLoadQuestLevel.SetActive(true);

                // The one-second countdown starts only after sDailogTrigger's box has closed. When
                // it runs out, isSceneLoader is set on LoadLevelWithoutTrigger.
                if (!sDailogTrigger.isBoxOutNow)
                {        
                    isTime = true;
                    if (isTimesUp)
                    {
                        sLoadLevelWithoutTrigger.isSceneLoader = true;
                        iSceneSwitch++;
                    }
                }
                break;

            case 6:
                // This final step has no exit. Every frame it keeps the quest trigger and buttons
                // hidden and the timer stopped.
                goQuestTrigger.SetActive(false);
                pauseButton.SetActive(false);
                hintButton.SetActive(false);
                isTime = false;
                break;
        }

    }

}
