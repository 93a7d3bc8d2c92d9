using UnityEngine;

public class MoveCamera : MonoBehaviour {

	private Camera _camera;

	public float speed = 0.1F;
	private bool _movingRight;

	// Use this for initialization
	void Start () {
		_camera = GetComponent<Camera> ();
		_movingRight = true;

	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x >= 54f) {
			_movingRight = false;
		}
		if (transform.position.x <= -54f) {
			_movingRight = true;
		}
		// Starts with _movingRight true, and flips only when x reaches 54 or -54.
		if (_movingRight == true) {
			transform.Translate(Vector3.left * -speed);
		}
		if (_movingRight == false) {
			transform.Translate(Vector3.left * speed);
		}
		// Below x 16 the field of view eases toward 40, above 17 toward 60; between 16 and 17 it
		// holds.
		if (transform.position.x <= 16f) {
			_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, 40, Time.deltaTime / 4f);
		}
		if (transform.position.x >= 17f) {
			_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, 60, Time.deltaTime / 4f);
		}
	}
}
