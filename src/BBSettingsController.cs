/*
 * Drives the settings screen. On start it reads saved values from PlayerPrefs and sets the avatar
 * dropdown and one toggle in each group. The UI callbacks write each change back to PlayerPrefs,
 * choosing the value by the sender's GameObject name. Button clicks return to the main menu view,
 * load another scene or open a store page. setGameTypeAndDifficulty reads the chosen game type and
 * difficulty toggles and copies the result into static fields on BBStaticVariable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BBSettingsController : MonoBehaviour
{
	public Toggle[] gameTypeToggleList = default(Toggle[]);
	public Toggle[] gameDifficultyToggleList = default(Toggle[]);
	public Toggle[] playerYearsOldToggle = default(Toggle[]);
	public Toggle[] playerMaleFemaleToggle = default(Toggle[]);
	public GameObject toggleDifficulty = default(GameObject);
	public Dropdown DropDownAvatar = default(Dropdown);

	public GameObject mainMenuView;
	public GameObject thisSettingsView;

	void Start ()
	{
		setSavedSettingsData ();
	}

	/// <summary>
	/// Dispatches on the clicked object's name, and unknown names do nothing. Exit shows
	/// mainMenuView before hiding thisSettingsView, so both references must be assigned.
	/// </summary>
	void gotButtonClick(GameObject _go){
		
		switch(_go.name) {
		case "ButtonSettingsExit":
			mainMenuView.SetActive (true);
			thisSettingsView.SetActive (false);
			break;
		case "ButtonCharacterChoice":
			SceneManager.LoadScene("PlayerChoiceScene");
			break;
		case "ButtonBuyProVersion":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.iCrapsPro");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// GetInt returns 0 for a missing key, so on a first run this selects avatar 0 and the first
	/// toggle of the gender, age and difficulty groups.
	/// </summary>
	void setSavedSettingsData(){

		DropDownAvatar.value = PlayerPrefs.GetInt ("MyAvatarCode");


		// A stored 0 selects index 0 and any other value selects index 1, matching
		// onChangeToggleMaleFemale, which writes 0 for ToggleMALE and 1 for ToggleFEMALE.
		if (PlayerPrefs.GetInt ("playerIsMALE") == 0) {
			playerMaleFemaleToggle [0].isOn = true;
			playerMaleFemaleToggle [1].isOn = false;
		} else {
			playerMaleFemaleToggle [0].isOn = false;
			playerMaleFemaleToggle [1].isOn = true;
		}

		int getyearsOld = PlayerPrefs.GetInt ("yearsOldCode");
		// Codes 0 to 3 turn on the toggle at that index and the other three off, so the array
		// needs at least four entries. Any other code leaves the toggles untouched.
		switch (getyearsOld) {
		case 0:
			playerYearsOldToggle [0].isOn = true;
			playerYearsOldToggle [1].isOn = false;
			playerYearsOldToggle [2].isOn = false;
			playerYearsOldToggle [3].isOn = false;
			break;
		case 1:
			playerYearsOldToggle [1].isOn = true;
			playerYearsOldToggle [0].isOn = false;
			playerYearsOldToggle [2].isOn = false;
			playerYearsOldToggle [3].isOn = false;
			break;
		case 2:
			playerYearsOldToggle [2].isOn = true;
			playerYearsOldToggle [1].isOn = false;
			playerYearsOldToggle [0].isOn = false;
			playerYearsOldToggle [3].isOn = false;
			break;
		case 3:
			playerYearsOldToggle [3].isOn = true;
			playerYearsOldToggle [1].isOn = false;
			playerYearsOldToggle [0].isOn = false;
			playerYearsOldToggle [2].isOn = false;
			break;
		default:
			break;
		}

		int getDifficulty = PlayerPrefs.GetInt ("difficultySaved");
		// Same scheme as the age group, using the codes onChangeToggleDifficulty saves: 0 for EASY
		// through 3 for INSANE.
		switch (getDifficulty) {
		case 0:
			gameDifficultyToggleList [0].isOn = true;
			gameDifficultyToggleList [1].isOn = false;
			gameDifficultyToggleList [2].isOn = false;
			gameDifficultyToggleList [3].isOn = false;
			break;
		case 1:
			gameDifficultyToggleList [1].isOn = true;
			gameDifficultyToggleList [0].isOn = false;
			gameDifficultyToggleList [2].isOn = false;
			gameDifficultyToggleList [3].isOn = false;
			break;
		case 2:
			gameDifficultyToggleList [2].isOn = true;
			gameDifficultyToggleList [1].isOn = false;
			gameDifficultyToggleList [0].isOn = false;
			gameDifficultyToggleList [3].isOn = false;
			break;
		case 3:
			gameDifficultyToggleList [3].isOn = true;
			gameDifficultyToggleList [1].isOn = false;
			gameDifficultyToggleList [2].isOn = false;
			gameDifficultyToggleList [0].isOn = false;
			break;
		default:
			break;
		}
	}
	#region override_toggles
	public void onChangeToggleDifficulty(GameObject _go){
		// Only a toggle being switched on writes a value, so the saved code comes from the newly
		// chosen toggle and not from the one turning off.
		if (_go.GetComponent<Toggle> ().isOn == true) {
			// These codes are read back as indexes into gameDifficultyToggleList, so the array
			// order must be EASY, NORMAL, HARD, INSANE.
			switch (_go.name) {
			case "ToggleGameDifficulty_EASY":
				PlayerPrefs.SetInt ("difficultySaved", 0);
				break;
			case "ToggleGameDifficulty_NORMAL":
				PlayerPrefs.SetInt ("difficultySaved", 1);
				break;
			case "ToggleGameDifficulty_HARD":
				PlayerPrefs.SetInt ("difficultySaved", 2);
				break;
			case "ToggleGameDifficulty_INSANE":
				PlayerPrefs.SetInt ("difficultySaved", 3);
				break;
			default:
				break;
			}
			BBStaticVariable.BBLog ("onChangeToggleDifficulty  : " + _go.name + " : " + _go.GetComponent<Toggle> ().isOn + " : " + PlayerPrefs.GetInt ("difficultySaved"));
		}
	}
	public void onDropDownChange(GameObject _go){
		int Index = _go.GetComponent<Dropdown>().value;

		switch (_go.name) {
		case "DropdownBuyMoney":

			// Each pick adds to the stored total rather than replacing it. For example, with 2000
			// saved, option 1 stores 12000. Indexes above 2 add nothing. The total is then shown,
			// formatted, in the Text on the object tagged GameController.
			float startMoney = PlayerPrefs.GetFloat ("absoluteMaxMoneyWon");

			switch(Index){
			case 0:
				PlayerPrefs.SetFloat ("absoluteMaxMoneyWon", startMoney + 5000f);
				break;
			case 1:
				PlayerPrefs.SetFloat ("absoluteMaxMoneyWon", startMoney + 10000f);
				break;
			case 2:
				PlayerPrefs.SetFloat ("absoluteMaxMoneyWon", startMoney + 50000f);
				break;
			default:
				break;
			}

			//money string :
			GameObject.FindGameObjectWithTag ("GameController").GetComponent<Text> ().text = string.Format ("{0:0,0}", PlayerPrefs.GetFloat ("absoluteMaxMoneyWon")) + " $";

			break;
		case "DropDownAvatar":
			// setSavedSettingsData reads this back to restore DropDownAvatar.
			PlayerPrefs.SetInt ("MyAvatarCode", Index);
			break;
		default:
			break;
		}

		Debug.Log ("[BBMainMenuController][onDropDownChange] : " + _go.name + " - " + _go.GetComponent<Dropdown>().value +" - avatarCode : "+PlayerPrefs.GetInt("MyAvatarCode"));
	}
	public void onChangeToggleYearsOld(GameObject _go){
		if (_go.GetComponent<Toggle> ().isOn == true) {
			// The code saved here is used by setSavedSettingsData as an index into
			// playerYearsOldToggle, so that array must be ordered ToggleMan, ToggleYoung,
			// ToggleTeen, ToggleOld.
			switch (_go.name) {
			case "ToggleMan":
				PlayerPrefs.SetInt ("yearsOldCode", 0);
				break;
			case "ToggleYoung":
				PlayerPrefs.SetInt ("yearsOldCode", 1);
				break;
			case "ToggleTeen":
				PlayerPrefs.SetInt ("yearsOldCode", 2);
				break;
			case "ToggleOld":
				PlayerPrefs.SetInt ("yearsOldCode", 3);
				break;
			default:
				break;
			}
			Debug.Log ("onChangeToggleYearsOld  : " + _go.name + " : " + _go.GetComponent<Toggle> ().isOn + " : " + PlayerPrefs.GetInt ("yearsOldCode"));
		}
	}
	public void onChangeToggleMaleFemale(GameObject _go){
		if (_go.GetComponent<Toggle> ().isOn == true) {
			switch (_go.name) {
			case "ToggleMALE":
				PlayerPrefs.SetInt ("playerIsMALE", 0);
				break;
			case "ToggleFEMALE":
				PlayerPrefs.SetInt ("playerIsMALE", 1);
				break;
			}
			Debug.Log ("onChangeToggleMaleFemale val : " + PlayerPrefs.GetInt ("playerIsMALE"));
			}
		}
	public void onChangeToggleGameType(GameObject _go){
		// Only turning on ToggleGameMatch shows the difficulty choice. Turning on any other game
		// type toggle hides it.
		if (_go.GetComponent<Toggle> ().isOn == true) {
			if (_go.name == "ToggleGameMatch") {
				toggleDifficulty.SetActive (true);
			} else {
				toggleDifficulty.SetActive (false);
			}
		}
	}
	#endregion override_toggles


	/// <summary>
	/// Converts the toggle state into codes and passes them on, with the normal-mode code fixed at
	/// 0.
	/// </summary>
	public void setGameTypeAndDifficulty ()
	{

		// These stay 0 when no toggle in a group is on.
		int gameTypeCode = 0;
		int gameDifficultyCode = 0;

		//gameType
		for (int i = 0; i < gameTypeToggleList.Length; i++)
		{
			// A later toggle that is on overwrites an earlier one, so if several are on, the
			// highest index wins.
			if (gameTypeToggleList [i].isOn) {
				gameTypeCode = i;
			}					
		}

		//gameDifficulty
		for (int i = 0; i < gameDifficultyToggleList.Length; i++)
		{
			if (gameDifficultyToggleList [i].isOn) {
				gameDifficultyCode = i;
			}					
		}

		setGameTypeAndDifficulty (gameTypeCode, gameDifficultyCode, 0);

	}

	/// <summary>
	/// Type 0 sets match mode with difficulty 0 to 3 (easy to insane). Type 1 sets normal mode with
	/// normalCode 0 or 1. Other codes leave the statics unchanged. Since the caller always passes
	/// normalCode 0, normal mode gets maxEver.
	/// </summary>
	void setGameTypeAndDifficulty (int typeCode, int difficultyCode, int normalCode)
	{
		switch (typeCode) {
		case 0:
			BBStaticVariable.currentlevelType = BBStaticVariable.LevelType.match;

			switch (difficultyCode) {
			case 0:
				BBStaticVariable.currentLevelDifficulty = BBStaticVariable.LevelDifficulty.easy;
				break;
			case 1:
				BBStaticVariable.currentLevelDifficulty = BBStaticVariable.LevelDifficulty.medium;
				break;
			case 2:
				BBStaticVariable.currentLevelDifficulty = BBStaticVariable.LevelDifficulty.hard;
				break;
			case 3:
				BBStaticVariable.currentLevelDifficulty = BBStaticVariable.LevelDifficulty.insane;
				break;
			}
			break;
		case 1:
			BBStaticVariable.currentlevelType = BBStaticVariable.LevelType.normal;

			switch (normalCode) {
			case 0:
				BBStaticVariable.currentLevelTypeNormal = BBStaticVariable.LevelTypeNormal.maxEver;
				break;
			case 1:
				BBStaticVariable.currentLevelTypeNormal = BBStaticVariable.LevelTypeNormal.maxMatch;
				break;
			}
			break;
		}

		// In normal mode the difficulty printed is whatever value the static field already held.
		BBStaticVariable.BBLog("[BBStaticVariable][setGameTypeAndDifficulty] gameType/Difficulty : " + BBStaticVariable.currentlevelType + "/" + BBStaticVariable.currentLevelDifficulty);
	}
}
