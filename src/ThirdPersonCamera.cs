/*
 * Makes a camera trail a target: Awake sets a start position plus the world camera's size and
 * angle per flag, Start stores the offset this leaves, and LateUpdate eases toward it each frame
 * at a fixed height.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour
{

    public Transform target;
    Vector3 vOffset;
    Vector3 vTarget;
    public float fSmooth;

    private float pos;
    public bool isLevel45;
    public bool isMiniGame;
    public bool isInside;
    public GameObject cWorldCamera;

    void Awake()
    {
        // The flags are checked in turn, so if several are set the last one wins; with none set,
        // the scene position stands.
        if (isLevel45 == true){
            gameObject.transform.position = new Vector3(target.position.x + 90, 140, target.position.z - 90);
            cWorldCamera.GetComponent<Camera>().orthographicSize = 85;
            cWorldCamera.transform.rotation = Quaternion.Euler(45, -45, 0);
        }
        if (isMiniGame == true){
            gameObject.transform.position = new Vector3(target.position.x, 140, target.position.z - 125);
            cWorldCamera.GetComponent<Camera>().orthographicSize = 70;
            cWorldCamera.transform.rotation = Quaternion.Euler(45, 0, 0);
        }
        if(isInside == true){
            gameObject.transform.position = new Vector3(target.position.x + 90, 140, target.position.z - 90);
            cWorldCamera.GetComponent<Camera>().orthographicSize = 50;
            cWorldCamera.transform.rotation = Quaternion.Euler(45, -45, 0);
        }
    }

    void Start(){
		vOffset = gameObject.transform.position - target.position;
	}

	void LateUpdate ()
	{
		vTarget = target.position + vOffset;
        vTarget.y = gameObject.transform.position.y;
        // Moves the fraction fSmooth of the remaining gap per frame, e.g. 0.1 covers 10% of it; 1
        // snaps, and 0 never follows.
        gameObject.transform.position += (vTarget - gameObject.transform.position) * fSmooth;
	}
}
