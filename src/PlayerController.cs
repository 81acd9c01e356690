/*
 * Keeps one shared instance that, every frame, records whether the Action button is held and moves
 * its object across the x–z plane by the two axes at fSpeed units per second.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance = null;

    [Header("Movement")]
    public float fSpeed = 10.0f;

    [Header("Action Button")]
    public bool doAction;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else {
            Destroy (gameObject);
        }
    }

    void Update()
    {
        //True while the action button is held.
        doAction = Input.GetButton("Action");

        //Move by the joystick.
        Vector3 vMove = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        // At fSpeed 10, a full axis and a 0.02 s frame, this moves 0.2 units.
        transform.position += vMove * fSpeed * Time.deltaTime;
    }
}
