/*
 * Exchanges scores with a remote HTTP service through Unity's WWW form posts. At Start it requests
 * the best score for the current table and shows its value, nickname and country flag on UI
 * objects found by name. postScoreMessage sends the saved nickname, a score, the country code and
 * the table name. The best-score reply is read as colon-separated fields in the order score, nick,
 * country. The outcome of a post is left in postScoreResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BBPostScore : MonoBehaviour
{

	/// <summary>
	/// The base path shared by the post and best-score endpoints.
	/// </summary>
	const string phpScriptsPrefixPath = "http://www.scoreserver.example/apps/icraps/icraps_as/";
	const string URLPostScore = phpScriptsPrefixPath + "postScore_dinamic.php";
	const string URLGetBestScore = phpScriptsPrefixPath + "getBestScore.php";

	[HideInInspector]
	public string bestScore;

	[HideInInspector]
	public  string  bestNick;

	[HideInInspector]
	public  string  bestCountry;

	[HideInInspector]
	public  string  bestIniqueId;



	[HideInInspector]
	public string scoreTable = "scores_icraps";
	[HideInInspector]
	public bool postScoreResult = false;

	void Start ()
	{
        // The table name comes from the static level settings, so those settings must already be
        // set when this component starts.
        string tmpTable = BBStaticVariable.getTablename(BBStaticVariable.currentlevelType, BBStaticVariable.currentLevelDifficulty, BBStaticVariable.currentLevelTypeNormal);

        Debug.Log("BBPostScore-->Start--> Table : " + tmpTable);

        StartCoroutine (getBestScore (tmpTable));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void getBestScoreMessage(string _table)
    {
    }

	IEnumerator getBestScore(string _table)
	{
		string _url = URLGetBestScore;
		
		WWWForm form = new WWWForm();
		form.AddField("mytable", _table);

		WWW www = new WWW(_url, form);
		yield return www;
		
		// On a transport error only a log line is written, and the best-score UI keeps whatever it
		// showed before.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("best score ************ ERROR ************ " + www.error);
		}
		else
		{
			Debug.Log("best score ************ SUCCESS ************ " + www.text + " length : " + www.text.Length);

			string tmpData = www.text;

			// An empty reply, or one exactly three characters long, is treated as having no best
			// score. Any other reply is split on ':' and read as at least three fields.
			if (!string.IsNullOrEmpty(tmpData) && tmpData.Length != 3)
			{
				char[] delimiters = new char[] { ':' };
				string[] tmpResult = tmpData.Split(delimiters);

				 bestScore = tmpResult[0];
                 bestNick = tmpResult[1];
                 bestCountry = tmpResult[2];
				
				// The value and nick are shown only when the score field is longer than two
				// characters. The value gets group separators, so "1234567" shows as "1,234,567 $"
				// in a culture that uses commas.
				if (tmpResult[0].Length > 2)
				{
					GameObject.Find ("WorldBestTextValue").GetComponent<UnityEngine.UI.Text> ().text = string.Format ("{0:0,0}", double.Parse (tmpResult [0])) +" $";
				}
                if (tmpResult[0].Length > 2)
                {
                    GameObject.Find("WorldBestTextNick").GetComponent<UnityEngine.UI.Text>().text = tmpResult [1];
                }
				
				string tmpCountryCode = tmpResult [2];
				
				// The flag needs only a score field longer than one character. The code "XX" loads
				// the resource named "NULL", and any other code loads a texture resource named
				// after that code.
				if (tmpResult[0].Length > 1)
				{
					Texture2D tmpTex;
					
					if (tmpCountryCode == "XX")
					{
						tmpTex = Resources.Load("NULL") as Texture2D;
					}
					else
					{
						tmpTex = Resources.Load(tmpCountryCode) as Texture2D;
					}
					
					GameObject.Find ("WorldBestImageCountry").GetComponent<UnityEngine.UI.RawImage> ().texture = tmpTex;
				}
				
				
			}


		}
	}

    public IEnumerator postScoreMessage (float score, string _table)
    {
        // Reads the nickname from PlayerPrefs at call time, and a caller that yields on this waits
        // for the whole post to finish.
        yield return StartCoroutine(PostScore(PlayerPrefs.GetString ("PlayerNickName"), score, _table));
    }

    IEnumerator PostScore (string name, float score, string _table)
	{
        string uniqueID = string.Empty;

        // A name containing "Anonymous" sends nothing and leaves postScoreResult unchanged.
        if (name.Contains("Anonymous"))
        {
        }
        else
        {

            string country = PlayerPrefs.GetString("countryCode");

            if (string.IsNullOrEmpty(country)) {
                // A missing country is sent as "XX", the same code that getBestScore maps to the
                // "NULL" flag.
                country = "XX";
            }


            string newURL = URLPostScore;

            if (string.IsNullOrEmpty(newURL))
            {
                Debug.LogError("Error during post score url is NULL");
                yield return null;
            }

            string _name = name;
            if (string.IsNullOrEmpty(_name))
            {
                _name = "Anonymous";
            }

            // The score is sent as the float's default text form, which depends on the current
            // culture.
            string _score = score.ToString();

            Debug.Log("[PostScore][PostScore] name : score : country : URL " + _name + " - " + score + " - " + country + "-" + newURL + "-" + uniqueID);

            // Create a form object for sending high score data to the server
            WWWForm form = new WWWForm();
            // The name of the player submitting the scores
            form.AddField("name", _name);
            // The score
            form.AddField("score", _score);
            // The country
            form.AddField("country", country);

            // The table name goes in the same "mytable" field that the best-score request uses.
            form.AddField("mytable", _table);


            // Create a download object

            WWW www = new WWW(newURL, form);

            // Wait until the download is done
            yield return www;
            // Success needs both no transport error and a reply body of exactly "done"; any other
            // body sets postScoreResult to false.
            if (string.IsNullOrEmpty(www.error))
            {
                if (www.text == "done")
                {
                    print("post score OK");
                    postScoreResult = true;
                }
                else
                {
                    print("There was an error posting the high score: " + www.text);
                    postScoreResult = false;

                }

            }
            else
            {
                print("There was an error posting the high score: " + www.error);
                postScoreResult = false;
            }

        }
	}

}
