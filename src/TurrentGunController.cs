using UnityEngine;

public class TurrentGunController : MonoBehaviour {
	Vector3 FingerPosition;
	public float RotationSpeed;
	float Rotation;
	public float Offset;
	public GameObject BlueBerry;
	public GameObject PauseMenu;
	public GameObject FireLocation;
	public TutorialManager tm;
	bool CanRotate =true;
	// Use this for initialization
	void Start () {
		// Base speed 10 plus 5 per upgrade level, in degrees per second; level 2 gives 20.
		RotationSpeed = 10 + PlayerPrefs.GetInt ("RotationSpeed")*5;
	

	}
	public void FireBlueBerry(){
		Instantiate (BlueBerry, FireLocation.transform.position, transform.rotation);
		// The tutorial is only notified while its object is still active, i.e. on the first run.
		if (tm.gameObject.activeSelf == true) {
			tm.FiredGun ();
		}
	}
	public void FireButtonClicked(){
		// Holding the fire button freezes aiming so the touch on the button does not turn the gun
		// toward it.
		CanRotate = false;
	}
	public void FireButtonNotClicked(){
		CanRotate = true;
	}
	// Update is called once per frame
	void Update () {
		//if we touch the screen
			if(Input.touchCount > 0 && CanRotate){
				RaycastHit ray;
				
				// Aiming needs a collider under the pointer; a touch or click that hits nothing
				// leaves the rotation unchanged.
				if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.GetTouch (0).position), out ray)) {
					//update position vector
					FingerPosition = ray.point;
					//rotate the turrent
					RotateTurrent ();
				}
			}
			//else if mouse is clicked; a touch is reported as a click too, and aims once
			else if (Input.GetMouseButton (0) && CanRotate) {
				RaycastHit ray;
				
				if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out ray)) {
					//update position vector
					FingerPosition = ray.point;
					
					RotateTurrent ();
					
					
				}
				
			}
	}

	void RotateTurrent(){
		//record direction
		Vector3 dir = transform.position - FingerPosition;

		//normalize the direction
		dir.Normalize();

		//use arctan to get the angle in radians and convert it to degrees
		//the angle has to be adjusted based on rotation of the turrent
		float angle = Mathf.Atan2(-dir.y, -dir.x) * Mathf.Rad2Deg +Offset;
		
		//the rotation needs to be turned into a quaternion to be read by rotation variables
		//RotateTowards is used to rotate at a controllable speed
		transform.rotation = Quaternion.RotateTowards
			(transform.rotation, Quaternion.Euler(0,0,angle), RotationSpeed * Time.deltaTime);

		//keep turrent within its rotation limits
		if (transform.eulerAngles.z > 40) {
			// Angles between 40 and 300 are outside the arc. Values just under 300 snap back to
			// 300.2, and all others snap to 39.8, keeping the turret inside 300 to 40.
			if (transform.eulerAngles.z < 300) {
				if (transform.eulerAngles.z > 297) {
					transform.eulerAngles = new Vector3 (0, 0, 300.2f);
				} else {
					transform.eulerAngles = new Vector3 (0, 0, 39.8f);
				}
			}
		}

	}
}
