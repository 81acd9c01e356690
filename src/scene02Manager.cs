/*
 * Runs a scripted scene as a step counter in iSceneSwitch. The steps are: fade in, show the title
 * through AlphaGUI, play the opening dialogue, then wait for ramboDetect. After detection, the
 * camera shows a second target, and a second dialogue appears just over a second later. The scene
 * then waits for the hide-and-seek NPC to pass its final waypoint index and stop, and finally
 * opens the way to the next scene. The timer works as elsewhere: isTime accumulates fWait, and
 * isTimesUp turns true past one second.
 */
using UnityEngine;
using System.Collections;

public class scene02Manager : MonoBehaviour
{

    public GameObject pauseButton;
    public GameObject hintButton;

    [Header("SCRIPTED EVENTS")]
    public static bool isChickenDialogueFinished = false;

    [Header("Do Once")]
    public int iDoOnce;
    public int doOnce;

    [Header("Timer")]
    public bool isTime;
    public float fWait;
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

    [Header("Game Component")]
    public FadeEffects sFadeEffects;
    public AlphaGUI sAlphaGUI;
    public dailogWithoutTrigger sDailogWithoutTrigger;
    public dailogWithoutTrigger sDailogWithoutTrigger01;
    public ramboDetect sRamboDetect;
    public ThirdPersonCamera sThirdPersonCamera;
    public ramboHideSeek sRamboHideAndSeek;

    [Header("Scene02_00")]
    public GameObject goTitleGUI;
    public GameObject goDailog1;

    [Header("Scene02_01")]
    public Transform[] tCharacterCamera;
    public GameObject goDailogWithoutTrigger01;
    public GameObject goScene02Trigger;
    public GameObject goScene02SphereTrigger;
    public GameObject goTriggerDailogBubble00;
    public GameObject goTriggerDailogBubble01;
    public GameObject goTriggerDailogBubble02;
    public GameObject goInfoGUI;
    public GameObject goBlockTrigger;
    public GameObject goNextScene;

    [Header("Music")]
    public AudioClip outsideMusic;


    void Awake()
    {
        // Running this in Awake puts the music, hidden buttons and fade in place before any Start
        // runs.
        SoundManager.instance.PlayMusic(outsideMusic);
        pauseButton.SetActive(false);
        hintButton.SetActive(false);
        Chapter0CutsceneChecklist.isCutScene01Played = true;
        StartCoroutine(sFadeEffects.FadeSprite(FadeEffects.FadeType.FadeIn));
        goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
        iDoOnce = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (isTime)
        {
            fWait += Time.deltaTime;
            if (fWait > 1.0f)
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

                // If the opening dialogue was started in an earlier load, this skips the fade,
                // title and dialogue steps and gives the controls back at once.
                if (isChickenDialogueFinished)
                {
                    iSceneSwitch = 3;
                    goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
                    goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
                }
                break;

            case 1:
                // The comparison is exact, so this waits until the fade leaves the sprite alpha at
                // exactly 0.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    sAlphaGUI.iAlpha = 1;
                    iSceneSwitch++;
                }
                break;

            case 2:
                goDailogBox.SetActive(true);
                 
                if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
                {
                    goTitleGUI.SetActive(false);
                    // iDoOnce opens the dialogue box only once. The static flag is set when the
                    // dialogue starts, not when it ends.
                    if (iDoOnce == 0)
                    {
                        sDailogWithoutTrigger.isBoxOut = true;
                        iDoOnce++;
                        isChickenDialogueFinished = true;
                    }

                }

                // This is checked on every frame of step 2. The step ends the first time the
                // dialogue reports isInfoOut as false, and iDoOnce returns to 0 for reuse in step
                // 3.
                if (!sDailogWithoutTrigger.isInfoOut)
                {
                    iDoOnce = 0;
                    iSceneSwitch++;
                }
                

                break;

            case 3:
                goDailog1.SetActive(false);
                hintButton.SetActive(true);
                if (sRamboDetect.isRamboDetected)
                {
                    goScene02SphereTrigger.SetActive(false);
                    sThirdPersonCamera.target = tCharacterCamera[1];
                    // Starting the timer here delays the second dialogue by just over a second
                    // while the camera looks at the second target.
                    isTime = true;
                    if (isTimesUp)
                    {
                        goDailogWithoutTrigger01.SetActive(true);
                        if (iDoOnce == 0)
                        {
                            sDailogWithoutTrigger01.isBoxOut = true;
                            iDoOnce++;
                        }
                        
                        if (!sDailogWithoutTrigger01.isInfoOut)
                        {
                            goTriggerDailogBubble00.SetActive(false);
                            goTriggerDailogBubble01.SetActive(true);
                            goInfoGUI.SetActive(true);
                            goScene02Trigger.SetActive(true);
                            iDoOnce = 0;
                            // Clearing isTime makes the next Update zero fWait and isTimesUp, so
                            // the timer starts fresh next time.
                            isTime = false;
                            iSceneSwitch++;
                            // The hint target rises once here and once more in step 5.
                            HintManager.instance.targetNumber += 1;
                        }
                    }
                }
                break;

            case 4:
                goDailogWithoutTrigger01.SetActive(false);
                sThirdPersonCamera.target = tCharacterCamera[0];
                // The comparison is strict, so the NPC's waypoint index must pass
                // iWaypointSwitchFinal, and the NPC must also have stopped running.
                if (sRamboHideAndSeek.iWaypointSwitch > sRamboHideAndSeek.iWaypointSwitchFinal)
                {
                    if (sRamboHideAndSeek.isRun == false)
                    {  
                        goTriggerDailogBubble01.SetActive(false);
                        goTriggerDailogBubble02.SetActive(true);
                        iSceneSwitch++;
                    }

                }
                break;

            case 5:
                goBlockTrigger.SetActive(false);
                goNextScene.SetActive(true);

                // Step 5 repeats every frame, so doOnce limits the coroutine and the hint
                // increment to a single run.
                if (doOnce < 1)
                {
                    doOnce++;
                    StartCoroutine(WaitBeforeDisableObject());
                    HintManager.instance.targetNumber += 1;
                }

                break;


        }



    }
    public IEnumerator WaitBeforeDisableObject()
    {
        // This uses real time, so the three seconds pass even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(3f);
        tCharacterCamera[1].gameObject.SetActive(false);
    }
}
