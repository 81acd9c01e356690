using UnityEngine;

public class Chapter0CutsceneChecklist : MonoBehaviour
{
    //Cutscenes already played in this chapter.
    public static bool isCutScene01Played = false;
}
