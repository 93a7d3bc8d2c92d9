using UnityEngine;

public class MoveCamera : MonoBehaviour {

	private Camera can;

	public float speed = 0.1F;
	private bool Direction;

	// Use this for initialization
	void Start () {
		can = GetComponent<Camera> ();
		Direction = true;

	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x >= 54f) {
			Direction = false;
		}
		if (transform.position.x <= -54f) {
			Direction = true;
		}
		// Starts with Direction true, and flips only when x reaches 54 or -54.
		if (Direction == true) {
			transform.Translate(Vector3.left * -speed);
		}
		if (Direction == false) {
			transform.Translate(Vector3.left * speed);
		}
		// Below x 16 the field of view eases toward 40, above 17 toward 60; between 16 and 17 it
		// holds.
		if (transform.position.x <= 16f) {
			can.fieldOfView = Mathf.Lerp(can.fieldOfView, 40, Time.deltaTime / 4f);
		}
		if (transform.position.x >= 17f) {
			can.fieldOfView = Mathf.Lerp(can.fieldOfView, 60, Time.deltaTime / 4f);
		}
	}
}
