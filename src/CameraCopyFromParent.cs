/*
 * Each fixed step copies the parent camera's field of view and, if copyNear, its near plane. The
 * far plane becomes the parent's times percent clamped to 500 to 50000, so 80000 at percent 1
 * gives 50000.
 */
using UnityEngine;

public class CameraCopyFromParent : MonoBehaviour {

	private Camera camParent;
	private Camera myCam;
	public bool copyNear;
	public float percent = 1f;

	// Use this for initialization
	void Start () {
		myCam = GetComponent<Camera> ();
		camParent = transform.parent.GetComponent<Camera> ();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		myCam.farClipPlane = Mathf.Clamp(camParent.farClipPlane * percent, 500f, 50000f);
		myCam.fieldOfView = camParent.fieldOfView;
		if (copyNear) {
			myCam.nearClipPlane = camParent.nearClipPlane;
		}
	}
}
