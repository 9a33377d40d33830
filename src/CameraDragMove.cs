using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pans the camera along x only, between outerLeft and outerRight, and switches between two fields
/// of view.
/// </summary>
public class CameraDragMove: MonoBehaviour {

	Vector3 dragOrigin;
	public float dragSpeed = 2;
	public bool cameraDragging = true;
	public float outerLeft = -10f;
	public float outerRight = 10f;
	public float outerLeftZoom = -17f;
	public float outerRightZoom = 14f;

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

	public float normalFielOfView = 30f;
	public float zoomFielOfView = 15f;

	private bool isZoomed = false;
	private Vector3 cameraStartingPos = Vector3.zero;

	private bool canDrag = true;

	float savedOuterL;
	float savedOuterR;

	void Start() {
		// Invert Left and Right--since they are on opposite sides of the center
		float L = outerLeft;
		// With root x 0 and the defaults -10/10, outerLeft becomes -10 + 0 - 10 = -20 and
		// outerRight becomes 10 + 0 - 5 = 5. The right bound is always root x + 5.
		float R = outerRight;
		outerLeft += transform.root.position.x;
		outerRight += transform.root.position.x;
		outerLeft += L;
		outerRight -= (R - 5f);

		// Replaces the inspector zoom bounds, so zoomed and unzoomed panning share the same
		// limits.
		outerLeftZoom = outerLeft;
		outerRightZoom = outerRight;

			


		savedOuterL = outerLeft;
		savedOuterR = outerRight;

		cameraStartingPos = GetComponent<Camera> ().transform.position;
	}

	/// <summary>
	/// Zooming in keeps the current pan position. Zooming out snaps back to the position recorded
	/// in Start and restores the saved bounds.
	/// </summary>
	void gotZoomButton(){


		if (isZoomed) {
			Camera.main.fieldOfView = normalFielOfView;
			Camera.main.transform.position = cameraStartingPos;
			isZoomed = false;
			outerLeft = savedOuterL;
			outerRight = savedOuterR;
		} else {
			Camera.main.fieldOfView = zoomFielOfView;
			isZoomed = true;
			outerLeft = outerLeftZoom;
			outerRight = outerRightZoom;
		}
			
	}

	void Update() {
		if (!canDrag)
			return;

		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		// On a 1000-pixel-wide screen the bands are x below 200 and above 800. A pointer in either
		// band turns dragging on, and nothing in this class turns it off.
		float screenBorder = Screen.width * 0.2f;
		float screenBorderRight = Screen.width - (Screen.width * 0.2f);

		if(mousePos.x < screenBorder) cameraDragging = true;
		else if(mousePos.x > screenBorderRight) cameraDragging = true;

		if (cameraDragging) {
			if (Input.GetMouseButtonDown (0)) {
				dragOrigin = Input.mousePosition;
				return;
			}

			if (!Input.GetMouseButton (0))
				return;
			// The offset is measured from the press point, not the last frame, so holding still
			// away from it keeps panning every frame. A quarter-viewport offset with dragSpeed 2
			// moves 0.5 units per frame.
			Vector3 pos = Camera.main.ScreenToViewportPoint (Input.mousePosition - dragOrigin);
			Vector3 move = new Vector3 (pos.x * dragSpeed, 0, 0);

			// The bound is checked before moving, so one step can carry the camera past it.
			if (move.x > 0f) {
				if (transform.position.x < outerRight) {
					transform.Translate (move, Space.World);
				}
			} else {
				if (transform.position.x > outerLeft) {
					transform.Translate (move, Space.World);
				}
			}
		}
	}

	void zoom(){
		if (Input.touchCount == 2) {
			// Store both touches.
			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			if (GetComponent<Camera> ().orthographic) {
				// ... change the orthographic size based on the change in distance between the touches.
				GetComponent<Camera> ().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

				// Make sure the orthographic size never drops below zero.
				GetComponent<Camera> ().orthographicSize = Mathf.Max (GetComponent<Camera> ().orthographicSize, 0.1f);
			} else {
				// Otherwise change the field of view based on the change in distance between the touches.
				GetComponent<Camera> ().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

				// Clamp the field of view to make sure it's between 0 and 180.
				GetComponent<Camera> ().fieldOfView = Mathf.Clamp (GetComponent<Camera> ().fieldOfView, 0.1f, 179.9f);
			}
		}
	}

	/// <summary>
	/// Passing true lets Update pan; false stops all panning.
	/// </summary>
	void gotDrag(bool stopDrag){
		canDrag = stopDrag;
	}
}
