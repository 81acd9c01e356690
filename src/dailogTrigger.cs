/*
 * Runs a multi-line dialogue box that opens when the player presses action inside a tagged trigger
 * volume. OnTriggerStay sets isBoxOut. Update then opens the box and hides the HUD controls. For
 * each line it types the sentence in the current language and points a face camera using the
 * matching mask, animator trigger and pose. A click whose ray hits a "DailogButton" collider
 * advances all the parallel indices together. After the last line the box closes, the controls
 * come back and this object deactivates. triggerObjects.isClose is set while the dialogue opens
 * and cleared when it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dailogTrigger : MonoBehaviour {

    [Header("GUI Component")]
    public Camera cCamGUI;
    private RaycastHit rHit;
    private Ray rRay;
    /// <summary>
    /// Zero means the current line still needs setting up. It becomes 1 once that is done and goes
    /// back to 0 on each advancing click, so each line is set up a single time.
    /// </summary>
    private int doOnce;
    private int orthosize;

    public GameObject dialogueBlackSquare, pauseButton, hintButton;

    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;

    [Header("Animation")]
    public Animator aDailogBox;
    public int iCharacter;
    public Animator[] aCharacter;
    public int iAnimClip;
    public string[] sAnimTrigger;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isInfoOut;
    public bool isBoxOut;
    public bool isBoxOutNow;
    public bool isInsideTrigger;
    public bool isNextMission;

    [Header("Text Info")]
    public int iInfoText;
    public string[] sInfoText;
    public string[] sInfoTextBM;
    public string[] sInfoTextEnglish;
    public tk2dTextMesh tk2dInfoText;

    [Header("Text Name")]
    public int iNameText;
    public string[] sNameText;
    public tk2dTextMesh tk2dNameText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")]
    public int iDailogAmount;
    /// <summary>
    /// Number of lines already clicked past. It is compared with iDailogAmount to detect the end of
    /// the dialogue.
    /// </summary>
    int iDailog;

    [Header("Camera Face")]
    public int iFaceMask;
    public LayerMask[] lmFaceMask;
    public Camera cFaceCamera;

    [Header("Camera Face Pos")]
    public int iFaceCamera;
    public Transform[] tFaceCamera;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    public AudioClip dialogueSound;

    void Start () {
        // The line count comes from the Malay array. The English text and every per-line array
        // (names, masks, characters, clips, camera poses) need at least this many entries.
        iDailogAmount = sInfoTextBM.Length;
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
    }
    
    void Update () {
        
        // One-shot request raised by OnTriggerStay. Clearing it here makes the open animation and
        // HUD hiding happen once per opening.
        if(isBoxOut == true){
            aDailogBox.SetTrigger("DailogBoxOpen");
            isBoxOutNow = true;
            isBoxOut = false;
            dialogueBlackSquare.SetActive(true);
            pauseButton.SetActive(false);
            hintButton.SetActive(false);
            // goController must hold at least four objects, each with an Image component.
            goController[0].GetComponent<UnityEngine.UI.Image>().enabled = false;
            goController[1].GetComponent<UnityEngine.UI.Image>().enabled = false;
            goController[2].GetComponent<UnityEngine.UI.Image>().enabled = false;
            goController[3].GetComponent<UnityEngine.UI.Image>().enabled = false;
        }

        if(isBoxOutNow && doOnce < 1){
            // Cancels a sentence from the previous line that is still typing before the new one
            // starts.
            StopAllCoroutines();
            if(LanguageManager.language == Language.Malay){
                StartCoroutine(TypeSentence(sInfoTextBM[iInfoText]));
            }
            if(LanguageManager.language == Language.English){
                StartCoroutine(TypeSentence(sInfoTextEnglish[iInfoText]));
            }
            tk2dNameText.text = sNameText[iNameText];
            cFaceCamera.cullingMask = lmFaceMask[iFaceMask];
            aCharacter[iCharacter].SetTrigger(sAnimTrigger[iAnimClip]);
            cFaceCamera.gameObject.transform.position = tFaceCamera[iFaceCamera].position;
            cFaceCamera.gameObject.transform.rotation = tFaceCamera[iFaceCamera].rotation;

            // Compares the whole mask with single-layer masks. Size 20 applies only when the mask
            // holds exactly one of these two layers; any other mask gets 14.
            if (cFaceCamera.cullingMask == (1 << LayerMask.NameToLayer("renderKakRos")) || cFaceCamera.cullingMask == (1 << LayerMask.NameToLayer("renderOpah"))) {
                cFaceCamera.orthographicSize = 20;
            } else {
                cFaceCamera.orthographicSize = 14;
            }

            doOnce++;
        }

        rRay = cCamGUI.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0)){
            // Clicks count only while the box is open. The ray is cast from the GUI camera and
            // must hit within 100 units.
            if(isBoxOutNow == true && iDailog != iDailogAmount) {
                if (Physics.Raycast(rRay, out rHit, 100f)) {
                    if (rHit.collider.gameObject.tag == "DailogButton") {
                        doOnce = 0;
                        SoundManager.instance.PlaySound(dialogueSound);
                        cFaceCamera.gameObject.SetActive(true);
                        if(iDailog != iDailogAmount){
                            iInfoText++;
                            iNameText++;
                            iFaceMask++;
                            iCharacter++;
                            iAnimClip++;
                            iFaceCamera++;
                        }
                        iDailog++;

                        // Example with three lines: clicks take iDailog to 1, 2, then 3. The third
                        // click equals iDailogAmount, so everything rewinds to the first line for
                        // the next opening.
                        if(iDailog == iDailogAmount){
                            dialogueBlackSquare.SetActive(false);
                            // When isNextMission is set, isInfoOut stays true. That keeps
                            // OnTriggerStay from opening this dialogue again.
                            if(isNextMission == false){
                                isInfoOut = false;
                            }
                            cFaceCamera.gameObject.SetActive(true);
                            isBoxOutNow = false;
                            iInfoText = 0;
                            iNameText = 0;
                            iFaceMask = 0;
                            iCharacter = 0;
                            iAnimClip = 0;
                            iFaceCamera = 0;
                            iDailog = 0;
                            tk2dInfoText.text = string.Empty;
                            tk2dNameText.text = string.Empty;
                            aDailogBox.SetTrigger("DailogBoxClose");
                            goController[0].GetComponent<UnityEngine.UI.Image>().enabled = true;
                            goController[1].GetComponent<UnityEngine.UI.Image>().enabled = true;
                            goController[2].GetComponent<UnityEngine.UI.Image>().enabled = true;
                            goController[3].GetComponent<UnityEngine.UI.Image>().enabled = true;
                            pauseButton.SetActive(true);
                            hintButton.SetActive(true);
                            triggerObjects.isClose = false;
                            // Deactivating the object stops its Update and its trigger callbacks.
                            gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    private void OnTriggerStay(Collider other){

        // Requires the other collider to be the player and this object's own tag to equal
        // sTriggerName.
        if(other.tag == "Player" && gameObject.tag == sTriggerName){
            isInsideTrigger = true;

            // isPressedOnce is set false only in Start. Within this class, that lets a single
            // doAction press open the dialogue.
            if(isInsideTrigger == true && sPlayerController.doAction == true && isPressedOnce == false){
                isPressedOnce = true;
                if(iDailog != iDailogAmount && isInfoOut == false){
                    isInfoOut = true;
                    isBoxOut = true;
                    triggerObjects.isClose = true;
                }
            }
        }
    }

/// <summary>
/// Leaving the volume rewinds every line index and clears both texts. It does not close an open box
/// or restore the controls.
/// </summary>
void OnTriggerExit(Collider other){
        if(other.tag == "Player"){
            iInfoText = 0;
            iNameText = 0;
            iFaceMask = 0;
            iCharacter = 0;
            iAnimClip = 0;
            iFaceCamera = 0;
            iDailog = 0;
            isInsideTrigger = false;
            tk2dInfoText.text = string.Empty;
            tk2dNameText.text = string.Empty;
        }
    }

    /// <summary>
    /// Adds one character every 0.01 seconds of scaled time, rebuilding the string at each step.
    /// </summary>
    IEnumerator TypeSentence(string sentence){
        tk2dInfoText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            tk2dInfoText.text += letter;
            yield return new WaitForSeconds(0.01f);
        }
    }
}
