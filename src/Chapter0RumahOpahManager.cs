/*
 * Keeps one shared instance holding the messy and cleaned room objects and two trigger objects; a
 * later copy destroys its whole GameObject in Awake, so instance keeps the first.
 */
using UnityEngine;

public class Chapter0RumahOpahManager : MonoBehaviour
{
    public static Chapter0RumahOpahManager instance = null;

    [Header("Room")]
    public GameObject messyRoom;
    public GameObject cleanedRoom;

    [Header("Triggers")]
    public GameObject triggerSpecialItem;
    public GameObject triggerKakRosDialogue02;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else {
            Destroy (gameObject);
        }
    }
}
