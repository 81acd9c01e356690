/*
 * Loads sSceneName on the first frame isSceneLoader is true; raising iDoOnce to 1 keeps later
 * frames from loading it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelWithoutTrigger : MonoBehaviour
{
    [Header("Do Once")]
    public int iDoOnce;

    [Header("Scene Loader")]
    public bool isSceneLoader;
    public string sSceneName;

    void Update()
    {
        if (isSceneLoader && iDoOnce == 0)
        {
            iDoOnce++;
            SceneManager.LoadScene(sSceneName);
        }
    }
}
