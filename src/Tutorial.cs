/*
 * While isTutorialOut is set, shows page iPage each frame and on a left click hides it and moves
 * on; once iPage reaches the page count, taken from goPage in Start, no page is shown.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    [Header("Tutorial")]
    public bool isTutorialOut;

    [Header("Pages")]
    public int iPage;
    public int iPageAmount;
    public GameObject[] goPage;

    void Start()
    {
        iPageAmount = goPage.Length;
    }

    void Update()
    {
        if (isTutorialOut && iPage < iPageAmount)
        {
            goPage[iPage].SetActive(true);

            //Each tap turns a page.
            if (Input.GetMouseButtonDown(0))
            {
                goPage[iPage].SetActive(false);
                iPage++;
            }
        }
    }
}
