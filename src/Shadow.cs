using UnityEngine;

public class Shadow : MonoBehaviour
{
    #region Shadow Follow
    //  Target / Bandicoot
    public Transform tChar;
    //  Object
    public Transform tShadow;

    // FOLLOW
    private Vector3 vFollow;
    #endregion

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // CONDITION
        vFollow = tShadow.position;

        // MATCH POSITION X AND Z IN VECTOR3
        vFollow.x = tChar.position.x;
        vFollow.y = 1.5f;
        vFollow.z = tChar.position.z;

        // TARGET POSITION
        tShadow.position = vFollow;
    }
}
