/*
 * While a "Player"-tagged collider stays in this trigger, and this object's tag equals
 * sTriggerName with isInfoOut false, it plays "infoOpen" once, shows an info object and hides four
 * controller images. After one second of accumulated stay time it plays "infoClose", hides that
 * object and sets isRamboDetected.
 */
using UnityEngine;

public class ramboDetect : MonoBehaviour {

    [Header("Do Once")]
    int iDoOnce;

    [Header("Animation")]
    public Animator aInfoOut;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public GameObject[] goInfoCharacter;
    public bool isInfoOut;
    public bool isInsideTrigger;

    [Header("Rembo Detected")]
    public float fWait;
    public bool isRamboDetected;

    [Header("Turn Of Controller")]
    public GameObject[] goController;


    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;

            if (isInsideTrigger && gameObject.tag == sTriggerName && !isInfoOut)
            {
                if (iDoOnce == 0)
                {
                    aInfoOut.SetTrigger("infoOpen");
                    iDoOnce++;
                }

                // goInfoCharacter needs at least three entries and goController at least four, or
                // indexing throws.
                goInfoCharacter[2].SetActive(true);
                goController[0].GetComponent<UnityEngine.UI.Image>().enabled = false;
                goController[1].GetComponent<UnityEngine.UI.Image>().enabled = false;
                goController[2].GetComponent<UnityEngine.UI.Image>().enabled = false;
                goController[3].GetComponent<UnityEngine.UI.Image>().enabled = false;

                // Adds each frame's time while inside, so at 60 fps about 60 stay calls reach 1.0.
                fWait += Time.deltaTime;
                if (fWait >= 1.0f)
                {
                    aInfoOut.SetTrigger("infoClose");
                    goInfoCharacter[2].SetActive(false);
                    isRamboDetected = true;
                }
            }
            

        }
    }
}
