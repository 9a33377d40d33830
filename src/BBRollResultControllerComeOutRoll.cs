/*
 * Settles a come-out roll: pass-line and don't-pass chips are resolved first, then the remaining
 * bets through BBCommonCalcolateBetPos, then the won and lost chips are animated. res holds the
 * two dice values, and chips for each bet type are located through BBCommonResultFunctions by a
 * key fragment. A total other than 2, 3, 7, 11 or 12 becomes the point and moves the controller to
 * the ComePoint phase. The coroutine ends only when the controller's moveMultiChips flag reads
 * false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BBRollResultControllerComeOutRoll : MonoBehaviour {

    /// <summary>
    /// Cached in Start and read by the pass and don't-pass helpers; the main coroutine fetches the
    /// component again each time.
    /// </summary>
    NewBBCrapsControllerMultiplayer _NewBBCrapsControllerMultiplayer = null;

    void Start ()
    {
        _NewBBCrapsControllerMultiplayer = GetComponent<NewBBCrapsControllerMultiplayer> ();
    }

    public IEnumerator executeComeOutRollResult(Vector2 res)
    {
        // Waits until the end of the frame before checking which bet points hold chips.
        yield return new WaitForEndOfFrame();

        string checkingBet = "_PASS_";


        //adding PASS and NO PASS to logic for come out roll excaption in the results BBCommonResultFunctions
        
        GameObject[] resultList;

        // resultList receives the chips found for the key, and it is settled only when the check
        // returns true.
        bool checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet, out resultList);

        if (checkIfHaveBet)
        {
            yield return StartCoroutine(executePassLineResul(res, resultList));
        }


        // The same resultList variable is reused for the don't-pass lookup, overwriting the
        // pass-line chips.
        checkingBet = "DONTPASS_";

        checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet, out resultList);

        if (checkIfHaveBet)
        {
            yield return StartCoroutine(executeDontPassLineResul(res, resultList));
        }


        // Yielded after both line bets, so the other bets are settled only once the pass and
        // don't-pass chips are already in the won and lost lists.
        yield return StartCoroutine(GetComponent<BBCommonCalcolateBetPos>().executeOneAndMultiBetRollResult(res, true, NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComePoint));

        // Winners are paid before losers are collected, and each animation runs only when its list
        // has entries.
        if (GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData.Count > 0)
        {
            yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executePayMoveingChips());
        }

        if (GetComponent<NewBBCrapsControllerMultiplayer>().lastRollLostData.Count > 0)
        {
            yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeLostMoveingChips());
        }

        // The flag is set only when some chip moved; if both lists are empty it is left as it was,
        // so the wait below can end at once.
        if ((GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData.Count > 0) || (GetComponent<NewBBCrapsControllerMultiplayer>().lastRollLostData.Count > 0))
        {
            GetComponent<NewBBCrapsControllerMultiplayer>().moveMultiChips = true;
        }



        yield return new WaitUntil(() => GetComponent<NewBBCrapsControllerMultiplayer>().moveMultiChips == false);

    }


    IEnumerator executePassLineResul (Vector2 res, GameObject[] chipList)
    {
        // The dice total: res (3, 4) gives 7.
        int resPoints = (int)res.x + (int)res.y; 

        switch (resPoints)
        {
            // The pass line wins on 7 or 11, and every chip in the list is recorded as won.
            case 7:
                case 11:
                foreach (GameObject item in chipList)
                {
                    GetComponent<BBCommonResultFunctions>().setWonDataListValue(item);
                }
                foreach (NewBBCrapsControllerMultiplayer.LastRollDataResult item in _NewBBCrapsControllerMultiplayer.lastRollWonData)
                {
                    Debug.Log("lwd WON ---> " + item.chipValue + " : " + item.isLocalPlayerChip + " : " + item.ownerPositionOnTable + " : " + item.theChipGO.name);
                }
                yield return new WaitForEndOfFrame();
                break;


            // The pass line loses on 2, 3 or 12, and every chip is recorded as lost.
            case 2:
                case 3:
            case 12:
                foreach (GameObject item in chipList)
                {
                    GetComponent<BBCommonResultFunctions>().setLostDataListValue(item);
                }
                foreach (NewBBCrapsControllerMultiplayer.LastRollDataResult item in _NewBBCrapsControllerMultiplayer.lastRollLostData)
                {
                    Debug.Log("lwd LOST ---> " + item.chipValue + " : " + item.isLocalPlayerChip + " : " + item.ownerPositionOnTable + " : " + item.theChipGO.name);
                }
                yield return new WaitForEndOfFrame();
                break;

            // Any other total (4, 5, 6, 8, 9 or 10) becomes the point. The indicator moves there,
            // the phase switches to ComePoint, the total is stored as currentWaitingForPoint, and
            // the phase label is refreshed. For example, 3 + 5 sets the point to 8.
            default:


                GetComponent<BBCommonResultFunctions>().setIndicatorPosition(resPoints, false);

                _NewBBCrapsControllerMultiplayer.crapsGamePhase= NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComePoint;

                _NewBBCrapsControllerMultiplayer.currentWaitingForPoint = resPoints;

                _NewBBCrapsControllerMultiplayer.TextCrapsGamePhase.text = _NewBBCrapsControllerMultiplayer.crapsGamePhase.ToString();

                yield return new WaitForEndOfFrame();
                break;
              
        }
    }


    IEnumerator executeDontPassLineResul (Vector2 res, GameObject[] chipList)
    {
        int resPoints = (int)res.x + (int)res.y; 

        switch (resPoints)
        {
            // Don't pass is the reverse of pass here: it loses on 7 or 11.
            case 7:
            case 11:

                foreach (GameObject item in chipList)
                {
                    GetComponent<BBCommonResultFunctions>().setLostDataListValue(item);
                }
                foreach (NewBBCrapsControllerMultiplayer.LastRollDataResult item in _NewBBCrapsControllerMultiplayer.lastRollLostData)
                {
                    Debug.Log("lwd LOST ---> " + item.chipValue + " : " + item.isLocalPlayerChip + " : " + item.ownerPositionOnTable + " : " + item.theChipGO.name);
                }
                yield return new WaitForEndOfFrame();
                break;


            // Don't pass wins on 2 or 3.
            case 2:
            case 3:

                foreach (GameObject item in chipList)
                {
                    GetComponent<BBCommonResultFunctions>().setWonDataListValue(item);
                }
                foreach (NewBBCrapsControllerMultiplayer.LastRollDataResult item in _NewBBCrapsControllerMultiplayer.lastRollWonData)
                {
                    Debug.Log("lwd WON ---> " + item.chipValue + " : " + item.isLocalPlayerChip + " : " + item.ownerPositionOnTable + " : " + item.theChipGO.name);
                }
                yield return new WaitForEndOfFrame();
                break;

            // A 12 neither wins nor loses don't-pass chips, so they stay on the table.
            case 12:

                yield return new WaitForEndOfFrame();
                break;

            // Sets the point in the same way as the pass helper; when both bet types are present,
            // the same values are simply written twice.
            default:


                GetComponent<BBCommonResultFunctions>().setIndicatorPosition(resPoints, false);

                _NewBBCrapsControllerMultiplayer.crapsGamePhase = NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComePoint;

                _NewBBCrapsControllerMultiplayer.currentWaitingForPoint = resPoints;

                _NewBBCrapsControllerMultiplayer.TextCrapsGamePhase.text = _NewBBCrapsControllerMultiplayer.crapsGamePhase.ToString();

                yield return new WaitForEndOfFrame();
                break;

        }
    }


}
