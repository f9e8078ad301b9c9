using UnityEngine;

public class Rotate : MonoBehaviour {

	public bool startRandom;
	public Vector3 axis = Vector3.up;
	public float period = 1.0f;
	
	// Use this for initialization
	void Start () {
		// The clamp keeps 360 / period finite. Period is seconds per full turn.
		if (period < 0.01f) {
			period = 0.01f;
		}
		if (axis.magnitude == 0f) {
			axis = Vector3.up;
		}
		// The turn is about this axis at 360 / period degrees per second.
		if (axis.magnitude != 1f) {
			axis = axis.normalized;
		}
		if (startRandom) {
			transform.localRotation = Random.rotation;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(axis, Time.deltaTime * (360.0f / period));
	}
}
