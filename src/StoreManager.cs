/*
 * Runs an upgrade shop whose state lives entirely in PlayerPrefs: each Increase method checks a
 * level cap, charges level times 5 credits through CompairPriceToCredits, raises that level by
 * one, then redraws the price labels and the progress bars. Start draws both views once so the
 * screen matches saved data on entry, and MainMenu leaves by loading the main menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class StoreManager : MonoBehaviour {
	public Text[] PriceTexts;
	public GameObject[] GreenBars;
	public bool ClearData;
	public int Credits;
	// Use this for initialization
	void Start () {
		UpdatePrices();
		BarUpdate();
	}

	/// <summary>
	/// Deducts the price and returns true only when saved credits cover it; otherwise nothing
	/// changes. Callers test the level cap first, so &amp;&amp; skips the charge when the cap
	/// fails.
	/// </summary>
	private bool CompairPriceToCredits(int price){
		if (PlayerPrefs.GetInt ("Credits") >= price) {
			PlayerPrefs.SetInt ("Credits", PlayerPrefs.GetInt ("Credits") - price);

			return true;
		} else {
			return false;
		}
	}

	public void IncreaseMainTurrentHealth(){
		// Price is the current level times 5, e.g. level 3 costs 15. A level of 10 still passes
		// the cap, so levels can reach 11; an unset key reads 0 and costs 0.
		if (PlayerPrefs.GetInt ("MainTurrentHealth") <= 10 && CompairPriceToCredits(PlayerPrefs.GetInt("MainTurrentHealth")*5)) {
			PlayerPrefs.SetInt ("MainTurrentHealth", PlayerPrefs.GetInt ("MainTurrentHealth") + 1);
			UpdatePrices();
			BarUpdate ();
		} 
	}
    public void IncreaseRotationSpeed(){
		if (PlayerPrefs.GetInt ("RotationSpeed") <= 10 && CompairPriceToCredits(PlayerPrefs.GetInt("RotationSpeed")*5)) {
			PlayerPrefs.SetInt ("RotationSpeed", PlayerPrefs.GetInt ("RotationSpeed") + 1);
			UpdatePrices();
			BarUpdate ();
		} 
	}
	public void IncreaseDamage(){
		if (PlayerPrefs.GetInt ("Damage") <= 10 && CompairPriceToCredits(PlayerPrefs.GetInt("Damage")*5)) {
			PlayerPrefs.SetInt ("Damage", PlayerPrefs.GetInt ("Damage") + 1);
			UpdatePrices();
			BarUpdate ();
		} 
	}
	public void IncreaseSizeOfBlueberry(){
		if (PlayerPrefs.GetInt ("SizeOfBlueberry") <= 10 && CompairPriceToCredits(PlayerPrefs.GetInt("SizeOfBlueberry")*5)) {
			PlayerPrefs.SetInt ("SizeOfBlueberry", PlayerPrefs.GetInt ("SizeOfBlueberry") + 1);
			UpdatePrices();
			BarUpdate ();
		} 
	}
	public void IncreaseFireRate(){
		if (PlayerPrefs.GetInt ("FireRate") <= 10 && CompairPriceToCredits(PlayerPrefs.GetInt("FireRate")*5)) {
			PlayerPrefs.SetInt ("FireRate", PlayerPrefs.GetInt ("FireRate") + 1);
			UpdatePrices();
			BarUpdate ();
		} 
	}
	public void IncreaseKnockback(){
		if (PlayerPrefs.GetInt ("Knockback") <= 10 && CompairPriceToCredits(PlayerPrefs.GetInt("Knockback")*5)) {
			PlayerPrefs.SetInt ("Knockback", PlayerPrefs.GetInt ("Knockback") + 1);
			UpdatePrices();
			BarUpdate ();
		} 
	}
	/// <summary>
	/// PriceTexts needs seven entries: six prices in this order, then the credit total.
	/// </summary>
	public void UpdatePrices(){
		PriceTexts [0].text = "" + PlayerPrefs.GetInt ("Knockback") * 5;
		PriceTexts [1].text = "" + PlayerPrefs.GetInt ("RotationSpeed") * 5;
		PriceTexts [2].text = "" + PlayerPrefs.GetInt ("SizeOfBlueberry") * 5;
		PriceTexts [3].text = "" + PlayerPrefs.GetInt ("Damage") * 5;
		PriceTexts [4].text = "" + PlayerPrefs.GetInt ("FireRate") * 5;
		PriceTexts [5].text = "" + PlayerPrefs.GetInt ("MainTurrentHealth") * 5;

		PriceTexts [6].text = "Eggs: " + PlayerPrefs.GetInt ("Credits");
	}
	/// <summary>
	/// Bar width is 0.1 per level above 1, so level 1 shows empty and level 11 full. Indexes 4 and
	/// 5 hold MainTurrentHealth and FireRate, the reverse of their order in PriceTexts.
	/// </summary>
	public void BarUpdate(){
		GreenBars [0].transform.localScale = new Vector3 (0.1f * (PlayerPrefs.GetInt ("Knockback")-1),1,1);
		GreenBars [1].transform.localScale = new Vector3 (0.1f * (PlayerPrefs.GetInt ("RotationSpeed")-1),1,1);
		GreenBars [2].transform.localScale = new Vector3 (0.1f * (PlayerPrefs.GetInt ("SizeOfBlueberry")-1),1,1);
		GreenBars [3].transform.localScale = new Vector3 (0.1f * (PlayerPrefs.GetInt ("Damage")-1),1,1);
		GreenBars [4].transform.localScale = new Vector3 (0.1f * (PlayerPrefs.GetInt ("MainTurrentHealth")-1),1,1);
		GreenBars [5].transform.localScale = new Vector3 (0.1f * (PlayerPrefs.GetInt ("FireRate")-1),1,1);
	}
	public void MainMenu(){
		SceneManager.LoadScene ("MainMenu");
	}
}
