/*
 * Fades a title sprite in then out: state 1 moves alpha toward 1 by fSpeed per second and switches
 * to 2 on reaching it, state 2 takes it to 0 and stays; the colour is written to the sprite every
 * frame whatever the state.
 */
using UnityEngine;

public class AlphaGUI : MonoBehaviour
{
    [Header("Alpha Switch")]
    //1 fades the title in, 2 fades it out.
    public int iAlpha;
    public float fSpeed = 1.0f;

    [Header("Title")]
    public Color cColor1;
    public tk2dSprite sTitleSprite;

    void Update()
    {
        switch (iAlpha)
        {
            case 1:
                cColor1.a = Mathf.MoveTowards(cColor1.a, 1, fSpeed * Time.deltaTime);
                if (cColor1.a == 1)
                {
                    iAlpha = 2;
                }
                break;

            case 2:
                cColor1.a = Mathf.MoveTowards(cColor1.a, 0, fSpeed * Time.deltaTime);
                break;
        }

        sTitleSprite.color = cColor1;
    }
}
