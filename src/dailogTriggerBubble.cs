/*
 * Shows a speech bubble whose text steps through lines while the player stands in a tagged trigger
 * and presses action. Every physics step, OnTriggerStay writes the current line in the active
 * language and turns three controller images on or off according to isInfoOut. A fresh press,
 * gated by isPressedOnce, opens the bubble and advances the line. The press after the last line
 * closes the bubble and resets it half a second later. Update clears that gate once action is
 * released. Leaving the trigger resets everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dailogTriggerBubble : MonoBehaviour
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
    public string[] sInfoTextBM;
    public string[] sInfoTextEnglish;
    public tk2dTextMesh tk2dInfoText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")]
    public int iDailogAmount;
    int iDailog;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    void Start()
    {
        iDailogAmount = sInfoTextBM.Length;
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
    }

    void Update()
    {
        // Re-arms the press gate once action is released, so holding the button advances only one
        // line.
        if(sPlayerController.doAction == false){
            isPressedOnce = false;
        }
    }

    private void OnTriggerStay(Collider other){

        if(other.tag == "Player" && gameObject.tag == sTriggerName){
            isInsideTrigger = true;

            if(isInsideTrigger == true){
                if(LanguageManager.language == Language.Malay){
                    tk2dInfoText.text = sInfoTextBM[iInfoText];
                }
                if(LanguageManager.language == Language.English){
                    tk2dInfoText.text = sInfoTextEnglish[iInfoText];
                }
                if(isInfoOut == false){
                    goController[0].GetComponent<UnityEngine.UI.Image>().enabled = true;
                    goController[1].GetComponent<UnityEngine.UI.Image>().enabled = true;
                    goController[2].GetComponent<UnityEngine.UI.Image>().enabled = true;
                }
                else{
                    goController[0].GetComponent<UnityEngine.UI.Image>().enabled = false;
                    goController[1].GetComponent<UnityEngine.UI.Image>().enabled = false;
                    goController[2].GetComponent<UnityEngine.UI.Image>().enabled = false;
                }

                if(sPlayerController.doAction == true && isPressedOnce == false){
                    isPressedOnce = true;
                    if(iDailog != iDailogAmount && isInfoOut == false){
                        isInfoOut = true;
                        triggerObjects.isClose = true;
                        aDailogBubble.SetTrigger("DailogBubbleOpen");
                    }
                    if(iDailog != 1 && iInfoText == 0){
                        iInfoText = -1;
                    }
                    if(iDailog != iDailogAmount){
                        iInfoText++;
                    }
                    if(iDailog == iDailogAmount){
                        isInfoOut = false;
                        triggerObjects.isClose = false;
                        aDailogBubble.SetTrigger("DailogBubbleClose");
                        StartCoroutine(WaitTimeReset());
                    } else {
                        iDailog++;
                    }
                }

            }

        }
    }

    void OnTriggerExit(Collider other){
        if(other.tag == "Player"){
            iInfoText = 0;
            iDailog = 0;
            isInfoOut = false;
            isInsideTrigger = false;
            tk2dInfoText.text = string.Empty;
        }
    }

    /// <summary>
    /// Clears the text and zeroes the indices half a second after the close trigger, so the bubble
    /// starts closing with its text still shown.
    /// </summary>
    IEnumerator WaitTimeReset(){
        yield return new WaitForSeconds(0.5f);
        iInfoText = 0;
        iDailog = 0;
        tk2dInfoText.text = string.Empty;
    }

}
