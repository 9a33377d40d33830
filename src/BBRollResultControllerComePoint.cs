/*
 * Settles the bets on one dice roll while a come point is set, then animates the chips and resets
 * the game phase when the roll closes the round. executeComePointResult sums the dice, sets the
 * shared gotComePointOnInWaitingPoint flag, and then runs the pass, don't pass, come and don't
 * come resolvers in turn. Those resolvers read the flag and pass the chips they find to
 * BBCommonResultFunctions as won, lost or given back. Come and don't come line chips on a plain
 * point number are renamed and moved into the matching box. Animation runs through flags on
 * NewBBCrapsControllerMultiplayer that the coroutine sets and then waits on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BBRollResultControllerComePoint : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so Start must run before executeComePointResult is started.
    /// </summary>
    private NewBBCrapsControllerMultiplayer _NewBBCrapsControllerMultiplayer;

    /// <summary>
    /// Set by executeComePointResult before any resolver runs and read by the pass, don't pass and
    /// come resolvers, so they depend on that order.
    /// </summary>
    bool gotComePointOnInWaitingPoint;
    void Start()
    {
        _NewBBCrapsControllerMultiplayer = GetComponent<NewBBCrapsControllerMultiplayer>();
    }

    /// <summary>
    /// res holds the two dice values. Resolution runs in this order: line bets, one-roll and
    /// multi-roll bets, win animation, loss animation, give-back, then the phase reset.
    /// </summary>
    public IEnumerator executeComePointResult(Vector2 res)
    {
        // Cleared first so that only chips added during this roll are handed back below.
        _NewBBCrapsControllerMultiplayer.giveBackChipToPlayer.Clear();
        // Each die is cut to an int before adding, so (2,4) gives 6.
        int resPoints = (int)res.x + (int)res.y;

        // With currentWaitingForPoint 6, a roll of (2,4) sets the flag to true. A 7 leaves it
        // false.
        gotComePointOnInWaitingPoint = (resPoints == _NewBBCrapsControllerMultiplayer.currentWaitingForPoint);
        
        Debug.Log("------>##### executeComePointResult ##### ----> res : " + res + " currentWaitingForPoint : " + _NewBBCrapsControllerMultiplayer.currentWaitingForPoint + " resPoints : " + resPoints + " gotComePointOnInWaitingPoint : " + gotComePointOnInWaitingPoint);

        yield return StartCoroutine(executePassLineCompleteResult(resPoints));
        yield return StartCoroutine(executeDONTPassLineCompleteResult(resPoints));

        yield return StartCoroutine(executeComeLineCompleteResult(resPoints));
        yield return StartCoroutine(executeDONTComeLineCompleteResult(resPoints));

        // The other bet types get the raw dice, this roll's point flag and the ComePoint phase.
        yield return StartCoroutine(GetComponent<BBCommonCalcolateBetPos>().executeOneAndMultiBetRollResult(res, gotComePointOnInWaitingPoint, NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComePoint));

        if (GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData.Count > 0)
        {
            yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executePayMoveingChips());
        }

        if (GetComponent<NewBBCrapsControllerMultiplayer>().lastRollLostData.Count > 0)
        {
            yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeLostMoveingChips());
        }

        if (GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData.Count > 0 || GetComponent<NewBBCrapsControllerMultiplayer>().lastRollLostData.Count > 0)
        {
            // Handshake: the flag is raised here, and the wait below lasts until other code clears
            // it. If nothing clears it, this coroutine never goes on.
            GetComponent<NewBBCrapsControllerMultiplayer>().moveMultiChips = true;
            yield return new WaitUntil(() => { return GetComponent<NewBBCrapsControllerMultiplayer>().moveMultiChips == false; });
        }

        if (_NewBBCrapsControllerMultiplayer.giveBackChipToPlayer.Count > 0)
        {
            // Same handshake for the returned chips, using their own flag.
            _NewBBCrapsControllerMultiplayer.moveGiveBackChipToPlayer = true;
            yield return new WaitUntil(() => { return GetComponent<NewBBCrapsControllerMultiplayer>().moveGiveBackChipToPlayer == false; });
        }

        // A 7 or a hit on the waiting point ends the round either way.
        if (resPoints == 7 || gotComePointOnInWaitingPoint)
        {
            _NewBBCrapsControllerMultiplayer.crapsGamePhase = NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComeOutRoll;
        }

        if (gotComePointOnInWaitingPoint || resPoints == 7)
        {
            Debug.Log("------>##### executeComePointResult ##### ---setIndicatorPosition-> resPoints : " + resPoints + " : " + res + " currentWaitingForPoint : " + _NewBBCrapsControllerMultiplayer.currentWaitingForPoint);

            // The second argument is true whether the round ended on 7 or on the point.
            GetComponent<BBCommonResultFunctions>().setIndicatorPosition(resPoints, true);
            _NewBBCrapsControllerMultiplayer.crapsGamePhase = NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComeOutRoll;
            // 0 means no point is waited for, so the next roll starts a new come-out.
            _NewBBCrapsControllerMultiplayer.currentWaitingForPoint = 0;
            // Cleared here so the value does not carry into the next roll, which sets it again
            // before any resolver reads it.
            gotComePointOnInWaitingPoint = false;
            _NewBBCrapsControllerMultiplayer.TextCrapsGamePhase.text = _NewBBCrapsControllerMultiplayer.crapsGamePhase.ToString();
            // Fixed pause of 4 seconds before control goes back to the caller.
            yield return new WaitForSeconds(4.0f);
        }
    }

    /// <summary>
    /// Settles don't come line chips and don't come box chips by the dice total res. The two arrays
    /// come from haveBetOnBetPoint searches on the two text keys.
    /// </summary>
    IEnumerator executeDONTComeLineCompleteResult(int res)
    {
        string checkingBet = "_DONTCOME_";
        bool checkIfHaveBetOnDONTComeLine = false;
        GameObject[] resultListOnDONTComeLine = null;
        checkIfHaveBetOnDONTComeLine = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet, out resultListOnDONTComeLine);

        checkingBet = "INBOX_#DONTCOME##";
        bool checkIfHaveBetOnDONTComeBOX = false;
        GameObject[] resultListOnDONTComeBOX = null;
        checkIfHaveBetOnDONTComeBOX = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet, out resultListOnDONTComeBOX);

        switch (res)
        {
            // On 7, line chips are lost. Box chips are marked won and put on the give-back list.
            case 7:
                if (checkIfHaveBetOnDONTComeLine)
                {
                    foreach (GameObject itm in resultListOnDONTComeLine)
                    {
                        GetComponent<BBCommonResultFunctions>().setLostDataListValue(itm);
                    }
                }

                if (checkIfHaveBetOnDONTComeBOX)
                {
                    foreach (GameObject itm in resultListOnDONTComeBOX)
                    {
                        GetComponent<BBCommonResultFunctions>().setWonDataListValue(itm);
                        GetComponent<BBCommonResultFunctions>().setGiveBackChipList(itm);
                    }
                }
                break;
            // On 11, line chips are lost and box chips stay.
            case 11:
                if (checkIfHaveBetOnDONTComeLine)
                {
                    foreach (GameObject itm in resultListOnDONTComeLine)
                    {
                        GetComponent<BBCommonResultFunctions>().setLostDataListValue(itm);
                    }
                }                
                break;
            // On 2 or 3, line chips win and box chips stay.
            case 2:
            case 3:
                if (checkIfHaveBetOnDONTComeLine)
                {
                    foreach (GameObject itm in resultListOnDONTComeLine)
                    {
                        GetComponent<BBCommonResultFunctions>().setWonDataListValue(itm);
                    }
                }
                break;
            // On 12, nothing changes for either list.
            case 12:

                break;
            // On any other total, a box chip whose stored point equals res is lost. Line chips
            // then move into the box for that number.
            default:
                if (checkIfHaveBetOnDONTComeBOX)
                {
                    bool checkRes = false;
                    foreach (GameObject itm in resultListOnDONTComeBOX)
                    {
                        Vector2 outRes = Vector2.zero;
                        checkRes = haveBetWonOnComeBOXAndDONTComeBOX(res, itm.name, out outRes);
                        if (checkRes)
                        {
                            GetComponent<BBCommonResultFunctions>().setLostDataListValue(itm);
                            // Waits one frame after each lost chip.
                            yield return new WaitForEndOfFrame();
                        }
                    }
                }
                
                // move Money to DONTCOME Box
                if (checkIfHaveBetOnDONTComeLine)
                {
                    yield return StartCoroutine(moveToDONTComeBoxIfNeedIt(res, resultListOnDONTComeLine));
                }

                break;
        }
    }

    /// <summary>
    /// Settles come line and come box chips by res. It mirrors the don't come resolver with the win
    /// and loss sides swapped.
    /// </summary>
    IEnumerator executeComeLineCompleteResult(int res)
    {
        string checkingBet = "_COME_";
        bool checkIfHaveBetOnComeLine = false;
        GameObject[] resultListOnComeLine = null;
        checkIfHaveBetOnComeLine = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet, out resultListOnComeLine);

        checkingBet = "INBOX_#COME##";
        bool checkIfHaveBetOnComeBOX = false;
        GameObject[] resultListOnComeBOX = null;
        checkIfHaveBetOnComeBOX = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet, out resultListOnComeBOX);

        switch (res)
        {
            // On 7, line chips are marked won and then all put on the give-back list. Box chips
            // are lost.
            case 7:
                if (checkIfHaveBetOnComeLine)
                {
                    foreach (GameObject itm in resultListOnComeLine)
                    {
                        GetComponent<BBCommonResultFunctions>().setWonDataListValue(itm);
                    }

                    foreach (GameObject itm in resultListOnComeLine)
                    {
                        GetComponent<BBCommonResultFunctions>().setGiveBackChipList(itm);
                    }
                }

                if (checkIfHaveBetOnComeBOX)
                {
                    foreach (GameObject itm in resultListOnComeBOX)
                    {
                        GetComponent<BBCommonResultFunctions>().setLostDataListValue(itm);
                    }
                }

                break;
            case 11:
                if (checkIfHaveBetOnComeLine)
                {
                    foreach (GameObject itm in resultListOnComeLine)
                    {
                        GetComponent<BBCommonResultFunctions>().setWonDataListValue(itm);
                    }
                }
                break;
            // On 2, 3 or 12, line chips are lost.
            case 2:
            case 3:
            case 12:
                if (checkIfHaveBetOnComeLine)
                {
                    foreach (GameObject itm in resultListOnComeLine)
                    {
                        GetComponent<BBCommonResultFunctions>().setLostDataListValue(itm);
                    }
                }
                break;
            default:
                // When res hits the waiting point, line chips are also put on the give-back list
                // before being moved into a box below.
                if (gotComePointOnInWaitingPoint)
                {
                    if (checkIfHaveBetOnComeLine)
                    {
                        foreach (GameObject itm in resultListOnComeLine)
                        {
                            GetComponent<BBCommonResultFunctions>().setGiveBackChipList(itm);
                        }
                    }
                }

                if (checkIfHaveBetOnComeBOX)
                {
                    bool checkRes = false;
                    foreach (GameObject itm in resultListOnComeBOX)
                    {
                        Vector2 outRes = Vector2.zero;
                        // Example: a box chip named "#6#INBOX_..." on a roll of 6 matches and is
                        // marked won.
                        checkRes = haveBetWonOnComeBOXAndDONTComeBOX(res, itm.name, out outRes);
                        if (checkRes)
                        {
                            GetComponent<BBCommonResultFunctions>().setWonDataListValue(itm);

                            yield return new WaitForEndOfFrame();
                        }
                    }
                }

                // move Money to COME Box
                if (checkIfHaveBetOnComeLine)
                {
                    // Line chips whose box already holds their player's chip are skipped inside.
                    yield return StartCoroutine(moveToComeBoxIfNeedIt(res, resultListOnComeLine));
                }

                break;
        }
    }

    /// <summary>
    /// Returns true when field 1 of the chip name, split on '#', equals point. Vres receives field
    /// 1 as x and field 5 as y, and each stays 0 when the name has too few fields.
    /// </summary>
    bool haveBetWonOnComeBOXAndDONTComeBOX(int point, string chipName, out Vector2 Vres)
    {
        Vres.x = 0f;
        Vres.y = 0f;
        bool retRes = false;
        // For "#6#INBOX_...", list is ["", "6", "INBOX_", ...], so field 1 is the point that
        // moveChipsToComeBox wrote.
        string[] list = chipName.Split('#');

        for (int i = 0; i < list.Length; i++)
        {
            BBStaticVariable.BBLog("haveBetWonOnComeBOXAndDONTComeBOX---> : " + i + " data : " + list[i] + " name : " + chipName);
            if (i == 1)
            {
                // float.Parse throws if field 1 is not a number.
                Vres.x = float.Parse(list[1]);
            }
            if (i == 5)
            {
                Vres.y = float.Parse(list[5]);
            }
          
            // check if have bet on asking point
            if (Vres.x == point)
            {
                retRes = true;
            }
        }
        
        return retRes;
    }

    /// <summary>
    /// Don't pass chips win and are put on the give-back list on 7, and lose only when the waiting
    /// point is hit. Totals 2, 3, 11 and 12 leave them as they are.
    /// </summary>
    IEnumerator executeDONTPassLineCompleteResult(int res)
    {
        string checkingBet = "DONTPASS_";
        GameObject[] resultList = null;
        bool checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet, out resultList);
        if (checkIfHaveBet)
        {
            switch (res)
            {
                case 7:
                    foreach (GameObject itm in resultList)
                    {
                        GetComponent<BBCommonResultFunctions>().setWonDataListValue(itm);
                        GetComponent<BBCommonResultFunctions>().setGiveBackChipList(itm);
                    }
                    break;
                case 11:
                    break;
                case 2:
                case 3:
                case 12:
                    break;
                default:
                    if (gotComePointOnInWaitingPoint)
                    {
                        foreach (GameObject itm in resultList)
                        {
                            GetComponent<BBCommonResultFunctions>().setLostDataListValue(itm);
                        }
                    }
                    break;
            }
        }

        yield break;
    }

    /// <summary>
    /// Pass chips lose on 7 and win only when the waiting point is hit. Totals 2, 3, 11 and 12
    /// leave them as they are.
    /// </summary>
    IEnumerator executePassLineCompleteResult(int res)
    {
        string checkingBet = "_PASS_";
        GameObject[] resultList = null;
        bool checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet, out resultList);
        if (checkIfHaveBet)
        {
            switch (res)
            {
                case 7:
                    foreach (GameObject itm in resultList)
                    {
                        GetComponent<BBCommonResultFunctions>().setLostDataListValue(itm);
                    }
                    break;
                case 11:
                    break;
                case 2:
                case 3:
                case 12:
                    break;
                default:
                    if (gotComePointOnInWaitingPoint)
                    {
                        foreach (GameObject itm in resultList)
                        {
                            GetComponent<BBCommonResultFunctions>().setWonDataListValue(itm);
                        }
                    }
                    break;
            }
        }

        yield break;
    }

    /// <summary>
    /// Filters comeList down to chips with no object already named for this point, box and player
    /// position, then moves the rest in one batch.
    /// </summary>
    IEnumerator moveToComeBoxIfNeedIt(int point, GameObject[] comeList)
    {
        List<GameObject> cleanList = new List<GameObject>();
        for (int i = 0; i < comeList.Length; i++)
        {
            string prefix = "#" + point.ToString() + "#INBOX_#COME##" + comeList[i].GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition.ToString();
            GameObject res = GameObject.Find(prefix);
            if (res)
            {
                continue;
            }
            else
            {
                cleanList.Add(comeList[i]);
            }
        }

        if (cleanList.Count > 0)
        {
            yield return StartCoroutine(moveChipsToComeBox(point, cleanList.ToArray()));
        }
    }

    IEnumerator moveToDONTComeBoxIfNeedIt(int point, GameObject[] comeList)
    {
        List<GameObject> cleanList = new List<GameObject>();
        for (int i = 0; i < comeList.Length; i++)
        {
            // Same name pattern as the come box, using the don't come box key.
            string prefix = "#" + point.ToString() + "#INBOX_#DONTCOME##" + comeList[i].GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition.ToString();

            GameObject res = GameObject.Find(prefix);
            bool checkTagError = false;
            if (res)
            {
                // A found object counts only when it is tagged betChip. Otherwise the chip is
                // still moved.
                checkTagError = res.tag == "betChip";
            }

            if (res && checkTagError)
            {
                continue;
            }
            else
            {
                cleanList.Add(comeList[i]);
            }
        }

        if (cleanList.Count > 0)
        {
            yield return StartCoroutine(moveChipsToDONTComeBox(point, cleanList.ToArray()));
        }
    }

    /// <summary>
    /// Marks each chip as combined with point, queues it for the controller's batch mover and
    /// renames it so later rolls find it as a box chip.
    /// </summary>
    IEnumerator moveChipsToComeBox(int point, GameObject[] chipList)
    {
        foreach (GameObject itm in chipList)
        {
            itm.GetComponent<BBChipDataMultiplayer>().combinedWith = itm.name + "&" + point.ToString();
            itm.GetComponent<BBChipDataMultiplayer>().combinedWithDiceResult = point.ToString();
        }

        // The batch list is cleared, so only the chips of this call are moved.
        _NewBBCrapsControllerMultiplayer.onlyMultiMoveChipList.Clear();
        foreach (GameObject itm1 in chipList)
        {
            NewBBCrapsControllerMultiplayer.MultiMoveChip mm = new NewBBCrapsControllerMultiplayer.MultiMoveChip();
            mm.toMove = itm1.transform;
            // The destination is looked up before the rename below, because the lookup reads field
            // 1 of the original name.
            mm.destination = getComeBoxPosition(point,itm1.name);
            _NewBBCrapsControllerMultiplayer.onlyMultiMoveChipList.Add(mm);


            string tempVal = itm1.name.Replace("_", "#");
            // Example: point 6 and name "A_B" become "#6#INBOX_A#B", which
            // haveBetWonOnComeBOXAndDONTComeBOX reads back as point 6.
            itm1.name = "#" + point.ToString() + "#INBOX_" + tempVal;
        }
        // Other code is expected to animate the list. This coroutine waits a fixed 4 seconds and
        // does not check the flag.
        _NewBBCrapsControllerMultiplayer.onlyMoveMultiChips = true;

        yield return new WaitForSeconds(4.0f);
    }

    /// <summary>
    /// Same steps as moveChipsToComeBox, but it uses the don't come box positions.
    /// </summary>
    IEnumerator moveChipsToDONTComeBox(int point, GameObject[] chipList)
    {
        foreach (GameObject itm in chipList)
        {
            itm.GetComponent<BBChipDataMultiplayer>().combinedWith = itm.name + "&" + point.ToString();
            itm.GetComponent<BBChipDataMultiplayer>().combinedWithDiceResult = point.ToString();
        }
        _NewBBCrapsControllerMultiplayer.onlyMultiMoveChipList.Clear();
        foreach (GameObject itm1 in chipList)
        {
            NewBBCrapsControllerMultiplayer.MultiMoveChip mm = new NewBBCrapsControllerMultiplayer.MultiMoveChip();
            mm.toMove = itm1.transform;
            mm.destination = getDONTComeBoxPosition(point, itm1.name);
            _NewBBCrapsControllerMultiplayer.onlyMultiMoveChipList.Add(mm);


            string tempVal = itm1.name.Replace("_", "#");
            itm1.name = "#" + point.ToString() + "#INBOX_" + tempVal;
        }
        _NewBBCrapsControllerMultiplayer.onlyMoveMultiChips = true;

        yield return new WaitForSeconds(4.0f);
    }

    /// <summary>
    /// Builds the name of a scene position from point and field 1 of chipId. A chipId with no '#'
    /// throws an index error at the split lookup.
    /// </summary>
    Transform getDONTComeBoxPosition(int point, string chipId)
    {
        // CASINO_DONTCOME_POS_7#3
        BBStaticVariable.BBLog("getDONTComeBoxPosition. -------------------> chipId : " + chipId);
        string[] splitVal = chipId.Split('#');
        // Example: point 6 and chipId "X#3" give "CASINO_DONTCOME_POS_6#3".
        string posName = "CASINO_DONTCOME_POS_" + point.ToString() + "#" + splitVal[1];
        GameObject obj = GameObject.Find(posName);

        if (obj)
        {
            return obj.transform;
        }
        else
        {
            // With no such object the mover gets a null destination.
            return null;
        }
    }

    /// <summary>
    /// Builds the come box position name in the same way, and returns null when no object has that
    /// name.
    /// </summary>
    Transform getComeBoxPosition(int point, string chipId)
    {
        // CASINO_COME_POS_7#3
        string[] splitVal = chipId.Split('#');
        string posName = "CASINO_COME_POS_" + point.ToString() + "#" + splitVal[1];
        GameObject obj = GameObject.Find(posName);
     
        if (obj)
        {
            return obj.transform;
        }
        else
        {
            return null;
        }
    }
}
