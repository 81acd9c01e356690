/*
 * Runs a speech-bubble sequence in a trigger volume that ends by swapping a messy room for a clean
 * one. While the player stays inside, OnTriggerStay shows the current line in the active language
 * and shows or hides the movement controls according to isInfoOut. Each fresh action press opens
 * the bubble and advances the lines; Update re-arms the press when action is released. The press
 * after the last line closes the bubble and starts CleanUpEvent. CleanUpEvent hides the HUD, fades
 * to black, waits for the cleaning sound, toggles the scene objects through
 * Chapter0RumahOpahManager, fades back in and restores the controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class triggerCleanUpRoom : MonoBehaviour
{
    public bool isPressedOnce;

    [Header("Animation")]
    public Animator animDialogueBubble;

    [Header("Game Object Button and Info")]
    public bool isInfoOut;
    public bool isInsideTrigger;

    [Header("Text Info")]
    public int dialogueNum;
    public string[] dialogueSentence;
    public string[] dialogueSentenceBM;
    public string[] dialogueSentenceEnglish;
    public tk2dTextMesh dialogueText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")]
    public int dialogueAmount;
    public int iDailog;

    [Header("Controller UI")]
    public Image joystickBg, mobileJoystick, jumpButton, actionButton;
    public GameObject pauseButton, hintButton;

    [Header("2D Effects")]
    public FadeEffects fadeEffectBlack;

    [Header("Audio")]
    public AudioClip cleaningUpSound;
    public AudioClip secretFoundJingle;
    
    void Start()
    {
        // The line count comes from the Malay array, so the English array must be at least as
        // long.
        dialogueAmount = dialogueSentenceBM.Length;
        isPressedOnce = false;
    }

    void Update()
    {
        if (PlayerController.instance.doAction == false)
        {
            isPressedOnce = false;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
                if (LanguageManager.language == Language.Malay)
                {
                    dialogueText.text = dialogueSentenceBM[dialogueNum];
                }
                if (LanguageManager.language == Language.English)
                {
                    dialogueText.text = dialogueSentenceEnglish[dialogueNum];
                }
                if (isInfoOut == false)
                {
                joystickBg.enabled = true;
                mobileJoystick.enabled = true;
                jumpButton.enabled = true;
                }
                else
                {
                joystickBg.enabled = false;
                mobileJoystick.enabled = false;
                jumpButton.enabled = false;
                }

                if (PlayerController.instance.doAction == true && isPressedOnce == false)
                {
                    isPressedOnce = true;
                    if (iDailog != dialogueAmount && isInfoOut == false)
                    {
                        isInfoOut = true;
                        triggerObjects.isClose = true;
                        animDialogueBubble.SetTrigger("DailogBubbleOpen");
                    }
                    if (iDailog != 1 && dialogueNum == 0)
                    {
                        dialogueNum = -1;
                    }
                    if (iDailog != dialogueAmount)
                    {
                        dialogueNum++;
                    }
                    if (iDailog == dialogueAmount)
                    {
                        isInfoOut = false;
                        // isClose stays true here, so it covers the whole cleanup. CleanUpEvent
                        // clears it after the room swap.
                        triggerObjects.isClose = true;
                        animDialogueBubble.SetTrigger("DailogBubbleClose");
                        StartCoroutine(CleanUpEvent(cleaningUpSound));
                        // Zeroes the counters half a second later while CleanUpEvent keeps running
                        // in parallel.
                        StartCoroutine(WaitTimeReset());
                    }
                    else
                    {
                        iDailog++;
                    }
                }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            dialogueNum = 0;
            iDailog = 0;
            isInfoOut = false;
            isInsideTrigger = false;
            dialogueText.text = string.Empty;
        }
    }

    IEnumerator WaitTimeReset()
    {
        yield return new WaitForSeconds(0.5f);
        dialogueNum = 0;
        iDailog = 0;
        dialogueText.text = string.Empty;
    }

    IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator CleanUpEvent(AudioClip clip)
    {
        pauseButton.SetActive(false);
        hintButton.SetActive(false);
        // Disabling this collider stops further trigger callbacks from it, so the cleanup is not
        // started again during or after this sequence.
        this.gameObject.GetComponent<Collider>().enabled = false;
        joystickBg.enabled = false;
        mobileJoystick.enabled = false;
        jumpButton.enabled = false;
        actionButton.enabled = false;

        // The fade runs as its own coroutine, in parallel with the sound wait below.
        StartCoroutine(fadeEffectBlack.FadeSprite(FadeEffects.FadeType.FadeOut));
        SoundManager.instance.PlaySound(clip);
        // Waits in real time, so the swap still happens after the clip's length even when the time
        // scale is zero.
        yield return new WaitForSecondsRealtime(clip.length);
        Chapter0RumahOpahManager.instance.messyRoom.SetActive(false);
        Chapter0RumahOpahManager.instance.cleanedRoom.SetActive(true);
        Chapter0RumahOpahManager.instance.triggerSpecialItem.SetActive(true);
        Chapter0RumahOpahManager.instance.triggerKakRosDialogue02.SetActive(true);
        triggerObjects.isClose = false;
        StartCoroutine(fadeEffectBlack.FadeSprite(FadeEffects.FadeType.FadeIn));
        SoundManager.instance.PlayJingle(secretFoundJingle);
        joystickBg.enabled = true;
        mobileJoystick.enabled = true;
        jumpButton.enabled = true;
        actionButton.enabled = true;
    }
}
