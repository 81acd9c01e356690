/*
 * Holds the profile in play and a copy of three save slots. Awake registers the first instance,
 * then reads each slot's chapter name, checkpoint name, play time and highest scene number from
 * AccountsManager.instance, so AccountsManager must have woken first. The remaining slot fields
 * and the current-profile fields are not filled by this code.
 */
using UnityEngine;

public class ProfileManager : MonoBehaviour
{
    public static ProfileManager instance = null;

    public enum UserAccount { Null, Account01, Account02, Account03 }

    [Header("Current Profile")]
    public UserAccount userAccount;
    public float totalPlayTime;
    public int chapterNumber;
    public string chapterName;
    public string checkPointName;
    public string sceneName;
    public int sceneNumber;

    [Header("Account User 01")]
    public float user01_playTime;
    public int user01_chapterNum;
    public string user01_chapterName;
    public string user01_checkPointName;
    public string user01_sceneName;
    public int user01_sceneNum;
    public int user01_highestSceneNum;

    [Header("Account User 02")]
    public float user02_playTime;
    public int user02_chapterNum;
    public string user02_chapterName;
    public string user02_checkPointName;
    public string user02_sceneName;
    public int user02_sceneNum;
    public int user02_highestSceneNum;

    [Header("Account User 03")]
    public float user03_playTime;
    public int user03_chapterNum;
    public string user03_chapterName;
    public string user03_checkPointName;
    public string user03_sceneName;
    public int user03_sceneNum;
    public int user03_highestSceneNum;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else {
            Destroy (gameObject);
        }

        ReadUserValues();
    }

    //Read the user values from the save file.
    public void ReadUserValues()
    {
        // Slots are numbered 1 to 3 in getValue's second argument, while the fields use 01 to 03.
        AccountsManager accounts = AccountsManager.instance;
        user01_chapterName = accounts.getValue("Chapter", 1, 0);
        user01_checkPointName = accounts.getValue("Checkpoint", 1, 0);
        // float.Parse reads the stored text with the current culture's decimal separator and
        // throws if it is not a number, which ends Awake before the remaining slots are read.
        user01_playTime = float.Parse(accounts.getValue("Time", 1, 0));
        // int.Parse likewise throws on text that is not a whole number.
        user01_highestSceneNum = int.Parse(accounts.getValue("Highest", 1, 0));

        user02_chapterName = accounts.getValue("Chapter", 2, 0);
        user02_checkPointName = accounts.getValue("Checkpoint", 2, 0);
        user02_playTime = float.Parse(accounts.getValue("Time", 2, 0));
        user02_highestSceneNum = int.Parse(accounts.getValue("Highest", 2, 0));

        user03_chapterName = accounts.getValue("Chapter", 3, 0);
        user03_checkPointName = accounts.getValue("Checkpoint", 3, 0);
        user03_playTime = float.Parse(accounts.getValue("Time", 3, 0));
        user03_highestSceneNum = int.Parse(accounts.getValue("Highest", 3, 0));
    }
}
