/*
 * Keeps one shared instance whose ShowStoryWindow activates the story book window; a later copy
 * destroys its GameObject in Awake.
 */
using UnityEngine;

public class SpecialItemManager : MonoBehaviour
{
    public static SpecialItemManager instance = null;

    public GameObject storyBookWindow;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else {
            Destroy (gameObject);
        }
    }

    public void ShowStoryWindow()
    {
        storyBookWindow.SetActive(true);
    }
}
