/*
 * Opens an info panel via animator triggers while the player stays in this trigger and closes it
 * on exit; doOnce blocks repeat opens, and isClose is static, shared by every instance.
 */
using UnityEngine;

public class triggerObjects : MonoBehaviour{

    [Header("Do Once")]
    public int doOnce;

    [Header("InfoGUI animator")]
    public Animator aInfoGui;

    [Header("Info GUi")]
    public bool isObjectInfo;
    public bool isCurClose;
    public static bool isClose;

    void Start()
    {
        isClose = false;
        doOnce = 0;
    }
    
    void Update()
    {
        isCurClose = isClose;    
    }

    void OnTriggerStay(Collider other){
        if(other.tag == "Player"){
            if(doOnce == 0 && isClose == false){
                aInfoGui.SetTrigger("infoOpen");
                doOnce++;
            }

            // With isClose set, objects marked isObjectInfo close the open panel and reset doOnce,
            // so it reopens only after isClose is false again.
            if(isObjectInfo == true && doOnce == 1 && isClose == true){
                aInfoGui.SetTrigger("infoClose");
                doOnce = 0;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player") {
            aInfoGui.SetTrigger("infoClose");
            isClose = false;
            doOnce = 0;
        }
    }
}
