using System.Collections;
using UnityEngine;

public class BBStaticVariable {

	const string URLGetCountryCode = "http://www.countrylookup.example/getCountryCode.php";

	public enum LevelType {
		match,
		normal
	}

	public enum LevelDifficulty {
		easy,
		medium,
		hard,
		insane
	}

	public enum LevelTypeNormal {
		maxEver,
		maxMatch
	}

	/// <summary>
	/// The mode chosen in the settings before the table loads; match on easy until then.
	/// </summary>
	public static LevelType currentlevelType;
	public static LevelDifficulty currentLevelDifficulty;
	public static LevelTypeNormal currentLevelTypeNormal;

	/// <summary>
	/// One score table per mode: match tables by difficulty, free play tables by normal type, for
	/// example "scores_icraps_match_hard" or "scores_icraps_normal_maxEver".
	/// </summary>
	public static string getTablename(LevelType type, LevelDifficulty difficulty, LevelTypeNormal normal) {
		if (type == LevelType.match)
			return "scores_icraps_match_" + difficulty;
		return "scores_icraps_normal_" + normal;
	}

	/// <summary>
	/// Saves a two-letter answer of the look-up as PlayerPrefs "countryCode"; any other answer or an
	/// error leaves the saved code as it was.
	/// </summary>
	public static IEnumerator GetCountryCodeViaIP() {
		WWW www = new WWW(URLGetCountryCode);
		yield return www;

		if (string.IsNullOrEmpty(www.error) && www.text.Trim().Length == 2) {
			PlayerPrefs.SetString("countryCode", www.text.Trim());
		}
	}

	public static void BBLog(string message) {
		Debug.Log(message);
	}
}
