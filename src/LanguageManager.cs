using UnityEngine;

public enum Language { Malay, English }

public class LanguageManager : MonoBehaviour
{
    //The language of the dialogue text.
    public static Language language;
}
