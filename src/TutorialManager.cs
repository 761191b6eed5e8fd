/*
 * Drives a two-step first-run tutorial: a blinking hand prompts aiming, the first click or touch
 * swaps it for the fire bar and a second blinking hand, and FiredGun hides that hand once the
 * player shoots.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {
	public GameObject Hand;
	public GameObject Hand2;
	public GameObject FireBar;
	bool Rotation;
	SpriteRenderer sr;
	Image im;
	// Use this for initialization
	void Start () {
		// The flag is saved at once, so the tutorial shows only on the first run; later runs
		// deactivate this object.
		if (PlayerPrefs.GetInt ("Tutorial", 0) == 0) {
			PlayerPrefs.SetInt ("Tutorial", 1);
			Hand.SetActive (true);
			sr = Hand.GetComponent<SpriteRenderer> ();
			FireBar.SetActive (false);
		} else {
			this.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Hand.activeSelf == true){
		sr.color = Color.Lerp (Color.white, Color.black, Mathf.PingPong (Time.time, 1));
		}
		else if(Hand2.activeSelf == true){
		im.color = Color.Lerp (Color.white, Color.black, Mathf.PingPong (Time.time, 1));
		}

		if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {
			if (Rotation == false) {
				Rotation = true;
				Hand.SetActive (false);
				FireBar.SetActive (true);
				Hand2.SetActive (true);
			im = Hand2.GetComponent<Image> ();
			}
		}
	}

	public void FiredGun(){
		if (Rotation == true) {
			Hand2.SetActive (false);
		}
	}
}
