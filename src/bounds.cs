/*
 * When Bounds is set, clamps this object's position every frame to the box between minCameraPos
 * and maxCamersPos on all three axes.
 */
using UnityEngine;

public class bounds : MonoBehaviour {

	public bool Bounds=false;
	public Vector3 minCameraPos;
	public Vector3 maxCamersPos;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Bounds)
        {

            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minCameraPos.x, maxCamersPos.x), Mathf.Clamp(transform.position.y, minCameraPos.y, maxCamersPos.y), Mathf.Clamp(transform.position.z, minCameraPos.z, maxCamersPos.z));
        }
    }
}
