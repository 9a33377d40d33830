/*
 * Works out the local player's money result for the last roll, shows it on the screen, hands it to
 * the sibling craps controller, and then decides whether a score should be posted.
 * calcolateMatchResult sums the local player's chips in the controller's won and lost lists and
 * writes the totals to three UI texts. It passes the net result to updateCash and then calls
 * executeEndRaceMoneyResult. That method either opens the match-result window or posts a value
 * through executePostScore, which hands it to BBPostScore only when it beats the value stored for
 * that table.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BBInSceneMoneyControlMultiplayer : MonoBehaviour
{

    /// <summary>
    /// Set in Start, and every method here reads it, so none of them may run before Start has
    /// cached the component.
    /// </summary>
    NewBBCrapsControllerMultiplayer _NewBBCrapsControllerMultiplayer = null;

	// Use this for initialization
	void Start ()
	{
        _NewBBCrapsControllerMultiplayer = GetComponent<NewBBCrapsControllerMultiplayer>();
	}

    public IEnumerator calcolateMatchResult()
    {
        // Waits one second before reading the won and lost lists, so the roll settlement that
        // fills them has time to finish first.
        yield return new WaitForSeconds(1);

        float tmpWonResult = 0;
        float tmpLostResult = 0;

        float tmpGiveBackMoney = _NewBBCrapsControllerMultiplayer.tempGiveBackMoney;

        float tmpMoneyOntable = _NewBBCrapsControllerMultiplayer.getBetsOnTable();

        // Only chips flagged as the local player's are counted: won chips of 10 (local) and 25
        // (another player) give tmpWonResult 10.
        foreach (NewBBCrapsControllerMultiplayer.LastRollDataResult item in _NewBBCrapsControllerMultiplayer.lastRollWonData)
        {
            if (item.isLocalPlayerChip)
            {
                tmpWonResult += item.chipValue;
            }
        }

        foreach (NewBBCrapsControllerMultiplayer.LastRollDataResult item in _NewBBCrapsControllerMultiplayer.lastRollLostData)
        {
            if (item.isLocalPlayerChip)
            {
                tmpLostResult += item.chipValue;
            }
        }

        // The net result for the roll is won minus lost: 30 won and 10 lost gives 20, and it is
        // negative when losses are larger.
        float finalResult = tmpWonResult - tmpLostResult;

        GameObject.Find("TextLoseThisRoll").GetComponent<UnityEngine.UI.Text>().text = tmpLostResult.ToString();
        GameObject.Find("TextWonThisRoll").GetComponent<UnityEngine.UI.Text>().text = tmpWonResult.ToString();
        GameObject.Find("TextResultThisRoll").GetComponent<UnityEngine.UI.Text>().text = finalResult.ToString();

        float tmpRealMoneyAvailabilityForMatch = 0;

        // When the controller holds money to give back, the availability passed on is twice that
        // amount (a give-back of 15 passes 30) and the net result is ignored for it; otherwise the
        // net result is used.
        if (tmpGiveBackMoney > 0)
        {
            tmpRealMoneyAvailabilityForMatch = tmpGiveBackMoney * 2;
        }
        else
        {
            tmpRealMoneyAvailabilityForMatch = finalResult;
        }

        _NewBBCrapsControllerMultiplayer.updateCash(finalResult, tmpRealMoneyAvailabilityForMatch);

        Debug.Log("#################### calcolateMatchResult finalResult : " + finalResult + " onTable : " + tmpMoneyOntable+ " tmpGiveBackMoney : " + tmpGiveBackMoney + " tmpWonResult : " + tmpWonResult + " tmpLostResult : " + tmpLostResult + " realMoneyAvailabilityForMatch : " + _NewBBCrapsControllerMultiplayer.realMoneyAvailabilityForMatch + " tmpRealMoneyAvailabilityForMatch : " + tmpRealMoneyAvailabilityForMatch);

        // Called directly rather than yielded, and only after updateCash, so it sees whatever
        // state that call left on the controller.
        executeEndRaceMoneyResult();
        

    }


    public void executeEndRaceMoneyResult()
    {
        // On normal levels, the best value stored under "absoluteMaxMoneyWon" is posted instead of
        // this match's money.
        if (BBStaticVariable.currentlevelType == BBStaticVariable.LevelType.normal)
        {
            string tmpTable = BBStaticVariable.getTablename(BBStaticVariable.currentlevelType , BBStaticVariable.currentLevelDifficulty, BBStaticVariable.currentLevelTypeNormal);

            BBStaticVariable.BBLog("#################### executeEndRaceMoneyResult #########NO MATCH######### : " + PlayerPrefs.GetFloat("absoluteMaxMoneyWon") + " table : " + tmpTable);
            StartCoroutine(executePostScore(PlayerPrefs.GetFloat("absoluteMaxMoneyWon"), tmpTable));
        }
        else
        {
            float tmpToStore = _NewBBCrapsControllerMultiplayer.realMoneyAvailabilityForMatch ;

             // The match counts as lost when the available money plus the bets still on the table
             // is under 100: 60 + 30 = 90 opens the result window and posts nothing.
             if (_NewBBCrapsControllerMultiplayer.realMoneyAvailabilityForMatch + _NewBBCrapsControllerMultiplayer.getBetsOnTable() < 100f )
             {
                BBStaticVariable.BBLog("#################### executeEndRaceMoneyResult #####  MATCH LOST  ############# : " + tmpToStore + " : " + _NewBBCrapsControllerMultiplayer.realMoneyAvailabilityForMatch);
                _NewBBCrapsControllerMultiplayer.WindowMatchResult.SetActive(true);
            }
             else if(tmpToStore > 0)
             {
                string tmpTable = BBStaticVariable.getTablename(BBStaticVariable.currentlevelType, BBStaticVariable.currentLevelDifficulty, BBStaticVariable.currentLevelTypeNormal);
                
                BBStaticVariable.BBLog("#################### executeEndRaceMoneyResult #######GOT WON MONEY########### : " + tmpToStore + " Table : " + tmpTable);
                StartCoroutine(executePostScore(tmpToStore, tmpTable));
             }
        }
        
    }


    IEnumerator executePostScore (float score, string table)
    {
            // Keeps a per-table best in PlayerPrefs, where a missing key reads as 0, so only a
            // higher score is stored and sent. The stored value is updated before the server's
            // answer is known.
            if (PlayerPrefs.GetFloat("maxWonAbsolutePosted_" + table) < score)
            {
                PlayerPrefs.SetFloat("maxWonAbsolutePosted_" + table, score);
                StartCoroutine(GetComponent<BBPostScore>().postScoreMessage(score, table));
            }
                
        // The post runs as its own coroutine, so this one ends at once without waiting for the
        // server.
        yield return null;
    }


}
