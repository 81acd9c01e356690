/*
 * Coroutine that fades the tk2dSprite on squareSprite, stepping its alpha each frame toward 0
 * (FadeIn) or 1 (FadeOut) by fFadeSpeed per second.
 */
using System.Collections;
using UnityEngine;

public class FadeEffects : MonoBehaviour
{
    //FadeIn fades the square in (to clear), FadeOut fades it out (to full colour).
    public enum FadeType { FadeIn = 1, FadeOut = 2 }

    [Header("Fade Sprite")]
    public GameObject squareSprite;
    public float fFadeSpeed = 1.0f;

    public IEnumerator FadeSprite(FadeType fadeType)
    {
        tk2dSprite sSprite = squareSprite.GetComponent<tk2dSprite>();
        float fTarget = (fadeType == FadeType.FadeIn) ? 0 : 1;
        Color cColor = sSprite.color;

        // The exact comparison still ends because MoveTowards returns the target itself on the
        // last step; a sprite already at the target ends the coroutine at once.
        while (cColor.a != fTarget)
        {
            cColor = sSprite.color;
            cColor.a = Mathf.MoveTowards(cColor.a, fTarget, fFadeSpeed * Time.deltaTime);
            sSprite.color = cColor;
            yield return null;
        }
    }
}
