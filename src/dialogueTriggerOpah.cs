/*
 * Lets the player page through localized lines with the action button while standing in this
 * trigger. OnTriggerStay writes the current line in the active language. Each fresh press opens
 * the bubble, advances a line, or, after the last line, closes the bubble and calls
 * SpecialItemManager's ShowStoryWindow. The counters are cleared half a second after closing, or
 * at once when the player leaves. The static triggerObjects.isClose is set while the bubble is
 * open.
 */
using UnityEngine;
using System.Collections;

public class dialogueTriggerOpah : MonoBehaviour
{
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;

    [Header("Animation")]
    public Animator aDailogBubble;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isInfoOut;
    public bool isInsideTrigger;

    [Header("Text Info")]
    public int iInfoText;
    public string[] sInfoText;
    public string[] sInfoTextBM;
    public string[] sInfoTextEnglish;
    public tk2dTextMesh tk2dInfoText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")]
    public int iDailogAmount;
    private int iDailog;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    public GameObject storyBookWindow;

    // Use this for initialization
    void Start()
    {
        // The line count comes from the Malay array. Both arrays are read with the same index, so
        // the English array needs at least as many lines.
        iDailogAmount = sInfoTextBM.Length;
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The flag only clears while the button is up, so holding it down counts as a single
        // press.
        if (!sPlayerController.doAction)
        {
            isPressedOnce = false;

        }
       
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {

            // The text is rewritten every physics step, even before the bubble opens. Any other
            // language value leaves the text as it was.
            switch (LanguageManager.language)
            {
                case Language.Malay:
                    tk2dInfoText.text = sInfoTextBM[iInfoText];
                    break;
                case Language.English:
                    tk2dInfoText.text = sInfoTextEnglish[iInfoText];
                    break;
            }

            if (isInfoOut)
            {
                // While the dialogue is open, the first three controller images are hidden on
                // every step.
                goController[0].GetComponent<UnityEngine.UI.Image>().enabled = false;
                goController[1].GetComponent<UnityEngine.UI.Image>().enabled = false;
                goController[2].GetComponent<UnityEngine.UI.Image>().enabled = false;

            }

            if (sPlayerController.doAction && !isPressedOnce)
            {
                isPressedOnce = true;
                if (iDailog != iDailogAmount && !isInfoOut)
                {
                    isInfoOut = true;
                    triggerObjects.isClose = true;
                    
                    aDailogBubble.gameObject.SetActive(true);
                    aDailogBubble.SetTrigger("DailogBubbleOpen");

                }

                if (iDailog != 1)
                {
                    if (iInfoText == 0)
                    {
                        iInfoText = -1;
                    }

                }

                if (iDailog != iDailogAmount)
                {
                    iInfoText++;
                }

                if (iDailog == iDailogAmount)
                {
                    isInfoOut = false;
                    triggerObjects.isClose = false;

                    aDailogBubble.gameObject.SetActive(false);

                    // The counters reset half a second after closing, so the next press starts the
                    // dialogue over.
                    StartCoroutine(WaitTimeReset());
                    SpecialItemManager.instance.ShowStoryWindow();
                }
                else
                {
                    iDailog++;
                }
            }
        }
    }

    public void ShowStoryWindow()
    {
        storyBookWindow.SetActive(true);
        StartCoroutine(WaitTimeReset());
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Leaving resets everything at once, so re-entering starts again from the first line.
            iInfoText = 0;
            iDailog = 0;
            isInfoOut = false;
            isInsideTrigger = false;
            tk2dInfoText.text = string.Empty;
        }

    }

    IEnumerator WaitTimeReset()
    {
        yield return new WaitForSeconds(0.5f);
        iInfoText = 0;
        iDailog = 0;
        tk2dInfoText.text = string.Empty;
    }
}
