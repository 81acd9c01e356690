/*
 * Starts a dailogWithoutTrigger dialogue while the player stays in this tagged volume. It
 * activates the dialogue object and sets its isBoxOut once, and iDoOnce and isInfoOut block
 * repeats until the player leaves. Leaving resets these gates and deactivates the dialogue object,
 * even mid-conversation.
 */
using UnityEngine;

public class triggerBlock : MonoBehaviour
{

    [Header("Do Once")]
    public int iDoOnce;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public GameObject goDailogBox;
    public bool isInfoOut;
    public bool isInsideTrigger;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;

            // Needs the tag to match and isInfoOut to be false; iDoOnce then allows one start per
            // visit.
            if (isInsideTrigger == true && gameObject.tag == sTriggerName && isInfoOut == false)
            {
                if(iDoOnce == 0){
                    goDailogBox.SetActive(true);
                    goDailogBox.GetComponent<dailogWithoutTrigger>().isBoxOut = true;
                    isInfoOut = true;
                    iDoOnce++;
                }

            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            iDoOnce = 0;
            goDailogBox.GetComponent<dailogWithoutTrigger>().isInfoOut = true;
            isInfoOut = false;
            isInsideTrigger = false;
            goDailogBox.SetActive(false);
        }
    }

}
