/*
 * Keeps one shared instance holding a target number; a later copy destroys its GameObject in
 * Awake.
 */
using UnityEngine;

public class HintManager : MonoBehaviour
{
    public static HintManager instance = null;

    [Header("Hint Target")]
    public int targetNumber;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else {
            Destroy (gameObject);
        }
    }
}
