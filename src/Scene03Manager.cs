/*
 * Runs the scene opening as a counter in iSceneSwitch, with one step checked per frame. The steps
 * are: fade in, show the AlphaGUI title, show the tutorial, hide the tutorial just over a second
 * after its last page, then show the controls. While isTime is set, fWait grows each frame and
 * isTimesUp turns true past one second. Clearing isTime resets both.
 */
using UnityEngine;

public class Scene03Manager : MonoBehaviour {

    [Header("Do Once")]
    public int iDoOnce;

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
    public Tutorial sTutorial;

    [Header("Scene03")]
    public GameObject goGeneralTutorial;


    // Use this for initialization
    void Start()
    {
        // Only the Image components are turned off; the objects stay active, and step 4 turns the
        // images back on.
        goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = false;
        goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = false;
        iDoOnce = 0;
        StartCoroutine(sFadeEffects.FadeSprite(FadeEffects.FadeType.FadeIn));
    }

    // Update is called once per frame
    void Update()
    {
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
                break;

            case 1:
                // The comparison is exact, so this step waits until the fade leaves the sprite
                // alpha at exactly 0.
                if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                {
                    // Setting iAlpha to 1 hands control to AlphaGUI. Step 2 waits until it reports
                    // 2 with a fully transparent colour.
                    sAlphaGUI.iAlpha = 1;
                    iSceneSwitch++;
                }
                break;

            case 2:
                if (sAlphaGUI.iAlpha == 2 && sAlphaGUI.cColor1.a == 0)
                {
                    sTutorial.isTutorialOut = true;
                    iSceneSwitch++;
                }
                break;

            case 3:
                if (sTutorial.iPage == sTutorial.iPageAmount)
                {

                    // The timer only starts once the last tutorial page is reached, so the
                    // tutorial hides just over a second later.
                    isTime = true;
                    if (isTimesUp)
                    {
                        goGeneralTutorial.SetActive(false);
                        iSceneSwitch++;
                    }
                    
                }
                break;

            case 4:
                // Step 4 has no exit and re-enables the controls on every frame.
                goJoystickBG.GetComponent<UnityEngine.UI.Image>().enabled = true;
                goMobileJoystick.GetComponent<UnityEngine.UI.Image>().enabled = true;
                goJumpButton.GetComponent<UnityEngine.UI.Image>().enabled = true;
                goActionbutton.GetComponent<UnityEngine.UI.Image>().enabled = true;
                break;


            


        }
    }
}
