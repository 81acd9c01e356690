/*
 * After every frame's updates, pins this object's pitch and yaw to fixed angles and eases its x
 * and z toward the target, which is shifted along x by fOffset.
 */
using UnityEngine;

public class ThirdPersonCamera_Bandicoot : MonoBehaviour {

    public Transform target;
    Vector3 vTarget;
    public float fOffset;
    public float fRotateX;
    public float fRotateY;
    public float fSmooth;
    public GameObject cWorldCamera;

    void LateUpdate()
    {
        gameObject.transform.rotation = Quaternion.Euler(fRotateX, fRotateY, gameObject.transform.rotation.eulerAngles.z);

        vTarget = new Vector3(target.position.x + fOffset, target.position.y, target.position.z);
        vTarget.y = gameObject.transform.position.y;
        // Moves by fSmooth of the remaining gap each frame; with 0.5 and a 10-unit gap it moves 5,
        // then 2.5.
        gameObject.transform.position += (vTarget - gameObject.transform.position) * fSmooth;
    }
}
