/*
 * Settles a craps roll's chips on the multiplayer table by writing into the
 * NewBBCrapsControllerMultiplayer on the same GameObject. Chips are found by tag and by name: the
 * last character of a chip's name is its owner's seat, and chips are retagged from betChip to
 * backChip, lostChip or payChip as they are sorted. The set...Value methods fill the controller's
 * won, lost and give-back lists. The execute coroutines turn those lists into queued moves in
 * multiMoveChipList, or destroy chips by tag. Only executeMoveWonChipsToPlayerPosition raises
 * moveMultiChips and waits for the controller to clear it; the other coroutines finish in their
 * first step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BBCommonResultFunctions : MonoBehaviour
{
    /// <summary>
    /// Collects every chip tagged betChip whose name contains betPointID anywhere as a substring.
    /// With at least one match it returns true along with the array. Otherwise chipGoList stays
    /// null and false is returned, so callers must check the result before using the array.
    /// </summary>
    public bool haveBetOnBetPoint(string betPointID, out GameObject[] chipGoList)
    {
        List<GameObject> list = new List<GameObject>();
        chipGoList = null;
        foreach (GameObject chip in GameObject.FindGameObjectsWithTag("betChip"))
        {
            if (chip.name.Contains(betPointID))
            {
                list.Add(chip);
            }
        }
        if (list.Count > 0)
        {
            chipGoList = list.ToArray();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the owner's seat from the last character of the chip name, so a name ending in 3 gives
    /// seat 3. Only one digit is read, and a name ending in a non-digit makes int.Parse throw
    /// FormatException.
    /// </summary>
    public int getPositionOnTableValue(string chipId)
    {
        BBStaticVariable.BBLog("::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::: : " + chipId + " : " + chipId.Substring(chipId.Length - 1));
        return int.Parse(chipId.Substring(chipId.Length - 1));
    }

    private int getGiveBackPlayerPosition(string chipId)
    {
        return int.Parse(chipId.Substring(chipId.Length - 1));
    }

    /// <summary>
    /// Adds a return move toward the owner's pay position to giveBackChipToPlayer and adds the
    /// chip's bet to tempGiveBackMoney; nothing is moved here. Retagging the chip as backChip lets
    /// executeRemoveGiveBackChip find and destroy it later.
    /// </summary>
    public void setGiveBackChipList(GameObject chipGo)
    {
        NewBBCrapsControllerMultiplayer.MultiMoveChip chip;
        chip.toMove = chipGo.transform;
        chip.destination = getPlayerPayPosition(getGiveBackPlayerPosition(chipGo.name));
        GetComponent<NewBBCrapsControllerMultiplayer>().giveBackChipToPlayer.Add(chip);
        GetComponent<NewBBCrapsControllerMultiplayer>().tempGiveBackMoney += chipGo.GetComponent<BBChipDataMultiplayer>().betValue;
        chipGo.tag = "backChip";
    }

    /// <summary>
    /// Records a winning chip in lastRollWonData with its bet value, its owner seat, and whether
    /// that seat equals myPositionOnTable. Unlike setLostDataListValue, it leaves the chip's tag
    /// unchanged.
    /// </summary>
    public void setWonDataListValue(GameObject chipGo)
    {
        BBStaticVariable.BBLog("#####----------> : " + chipGo.name);
        NewBBCrapsControllerMultiplayer.LastRollDataResult result;
        result.chipValue = chipGo.GetComponent<BBChipDataMultiplayer>().betValue;
        result.theChipGO = chipGo;
        result.ownerPositionOnTable = getPositionOnTableValue(chipGo.name);
        result.isLocalPlayerChip = result.ownerPositionOnTable == GetComponent<NewBBCrapsControllerMultiplayer>().myPositionOnTable;
        GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData.Add(result);
        BBStaticVariable.BBLog("#####----------> : " + chipGo.name + " #########---------->>> isLocalPlayerChip : " + result.isLocalPlayerChip + " ");
    }

    /// <summary>
    /// Makes the same record for a losing chip in lastRollLostData. The lostChip tag lets
    /// executeRemoveLostChips destroy it later.
    /// </summary>
    public void setLostDataListValue(GameObject chipGo)
    {
        NewBBCrapsControllerMultiplayer.LastRollDataResult result;
        result.chipValue = chipGo.GetComponent<BBChipDataMultiplayer>().betValue;
        result.theChipGO = chipGo;
        result.ownerPositionOnTable = getPositionOnTableValue(chipGo.name);
        result.isLocalPlayerChip = result.ownerPositionOnTable == GetComponent<NewBBCrapsControllerMultiplayer>().myPositionOnTable;
        GetComponent<NewBBCrapsControllerMultiplayer>().lastRollLostData.Add(result);
        chipGo.tag = "lostChip";
    }

    /// <summary>
    /// Maps a point total to an indicator slot: 4→1, 5→2, 6→3, 8→4, 9→5, 10→6, and 7 also goes to
    /// slot 1. Any other value matches no case, leaves the controller unchanged and does not raise
    /// moveIndicator.
    /// </summary>
    public void setIndicatorPosition(int pointsResult, bool indicatorAtTheEndIsOFF)
    {
        switch (pointsResult)
        {
            case 4:
                GetComponent<NewBBCrapsControllerMultiplayer>().currentIndicatorPosID = 1;
                GetComponent<NewBBCrapsControllerMultiplayer>().indicatorAtTheEndIsOFF = indicatorAtTheEndIsOFF;
                GetComponent<NewBBCrapsControllerMultiplayer>().moveIndicator = true;
                break;

            case 5:
                GetComponent<NewBBCrapsControllerMultiplayer>().currentIndicatorPosID = 2;
                GetComponent<NewBBCrapsControllerMultiplayer>().indicatorAtTheEndIsOFF = indicatorAtTheEndIsOFF;
                GetComponent<NewBBCrapsControllerMultiplayer>().moveIndicator = true;
                break;

            case 6:
                GetComponent<NewBBCrapsControllerMultiplayer>().currentIndicatorPosID = 3;
                GetComponent<NewBBCrapsControllerMultiplayer>().indicatorAtTheEndIsOFF = indicatorAtTheEndIsOFF;
                GetComponent<NewBBCrapsControllerMultiplayer>().moveIndicator = true;
                break;

            case 7:
                GetComponent<NewBBCrapsControllerMultiplayer>().currentIndicatorPosID = 1;
                GetComponent<NewBBCrapsControllerMultiplayer>().indicatorAtTheEndIsOFF = indicatorAtTheEndIsOFF;
                GetComponent<NewBBCrapsControllerMultiplayer>().moveIndicator = true;
                break;

            case 8:
                GetComponent<NewBBCrapsControllerMultiplayer>().currentIndicatorPosID = 4;
                GetComponent<NewBBCrapsControllerMultiplayer>().indicatorAtTheEndIsOFF = indicatorAtTheEndIsOFF;
                GetComponent<NewBBCrapsControllerMultiplayer>().moveIndicator = true;
                break;

            case 9:
                GetComponent<NewBBCrapsControllerMultiplayer>().currentIndicatorPosID = 5;
                GetComponent<NewBBCrapsControllerMultiplayer>().indicatorAtTheEndIsOFF = indicatorAtTheEndIsOFF;
                GetComponent<NewBBCrapsControllerMultiplayer>().moveIndicator = true;
                break;

            case 10:
                GetComponent<NewBBCrapsControllerMultiplayer>().currentIndicatorPosID = 6;
                GetComponent<NewBBCrapsControllerMultiplayer>().indicatorAtTheEndIsOFF = indicatorAtTheEndIsOFF;
                GetComponent<NewBBCrapsControllerMultiplayer>().moveIndicator = true;
                break;
        }
    }

    /// <summary>
    /// Plays the chip sound once, then queues every lost chip to slide into
    /// CASINOPOS_CHIPS_CONTAINER. It only fills multiMoveChipList and ends at once; it does not set
    /// moveMultiChips.
    /// </summary>
    public IEnumerator executeLostMoveingChips()
    {
        GetComponent<AudioSource>().PlayOneShot(GetComponent<NewBBCrapsControllerMultiplayer>().clipChipHandle);
        for (int i = 0; i < GetComponent<NewBBCrapsControllerMultiplayer>().lastRollLostData.Count; i++)
        {
            // Sets lostChip again on each entry, so executeRemoveLostChips finds every chip in
            // this list whatever its tag is now.
            GetComponent<NewBBCrapsControllerMultiplayer>().lastRollLostData[i].theChipGO.tag = "lostChip";
            NewBBCrapsControllerMultiplayer.MultiMoveChip item = new NewBBCrapsControllerMultiplayer.MultiMoveChip {
                toMove = GetComponent<NewBBCrapsControllerMultiplayer>().lastRollLostData[i].theChipGO.transform,
                destination = GetComponent<NewBBCrapsControllerMultiplayer>().CASINOPOS_CHIPS_CONTAINER
            };
            GetComponent<NewBBCrapsControllerMultiplayer>().multiMoveChipList.Add(item);
        }
        yield break;
    }

    /// <summary>
    /// For each win, spawns a BetPositionChipMultiplayer prefab at the casino container, names it
    /// after the won chip plus _PAY, and tags it payChip. It copies the won chip's position ID,
    /// owner seat and bet value, switches to doubleMat, and shows the amount. The new chip is
    /// queued to move onto the winning chip, so the payout equals the stake: a 25 bet spawns a chip
    /// showing 25.
    /// </summary>
    public IEnumerator executePayMoveingChips()
    {
        GetComponent<AudioSource>().PlayOneShot(GetComponent<NewBBCrapsControllerMultiplayer>().clipChipHandle);
        for (int i = 0; i < GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData.Count; i++)
        {
            // The lines below assume the prefab loads and carries BBChipDataMultiplayer and a
            // valueCanvas/Canvas/ResultValue Text child.
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load("BetPositionChipMultiplayer"), GetComponent<NewBBCrapsControllerMultiplayer>().CASINOPOS_CHIPS_CONTAINER.transform.position, Quaternion.identity) as GameObject;
            go.name = GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData[i].theChipGO.name + "_PAY";
            go.tag = "payChip";
            go.GetComponent<BBChipDataMultiplayer>().s_posID = GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData[i].theChipGO.GetComponent<BBChipDataMultiplayer>().s_posID;
            go.GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition = GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData[i].theChipGO.GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition;
            go.GetComponent<BBChipDataMultiplayer>().betValue = GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData[i].chipValue;
            go.GetComponent<BBChipDataMultiplayer>().meshRend.material = go.GetComponent<BBChipDataMultiplayer>().doubleMat;
            go.GetComponent<BBChipDataMultiplayer>().resultCanvas.SetActive(true);
            go.transform.Find("valueCanvas/Canvas/ResultValue").gameObject.GetComponent<Text>().text = GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData[i].chipValue.ToString();
            NewBBCrapsControllerMultiplayer.MultiMoveChip item = new NewBBCrapsControllerMultiplayer.MultiMoveChip {
                toMove = go.transform,
                destination = GetComponent<NewBBCrapsControllerMultiplayer>().lastRollWonData[i].theChipGO.transform
            };
            GetComponent<NewBBCrapsControllerMultiplayer>().multiMoveChipList.Add(item);
        }
        Debug.Log("---------------GetComponent<NewBBCrapsControllerMultiplayer>().multiMoveChipList----------------->> : " + GetComponent<NewBBCrapsControllerMultiplayer>().multiMoveChipList.Count);
        yield break;
    }

    /// <summary>
    /// Destroys every chip tagged backChip. Unity defers Destroy to the end of the frame, so these
    /// chips can still be found by tag until then.
    /// </summary>
    public IEnumerator executeRemoveGiveBackChip()
    {
        foreach (GameObject chip in GameObject.FindGameObjectsWithTag("backChip"))
        {
            UnityEngine.Object.Destroy(chip);
        }
        yield break;
    }

    /// <summary>
    /// Destroys every chip tagged lostChip, including those tagged by setLostDataListValue and
    /// executeLostMoveingChips.
    /// </summary>
    public IEnumerator executeRemoveLostChips()
    {
        foreach (GameObject chip in GameObject.FindGameObjectsWithTag("lostChip"))
        {
            UnityEngine.Object.Destroy(chip);
        }
        yield break;
    }

    /// <summary>
    /// Destroys the payout chips that executePayMoveingChips spawned, found by their payChip tag.
    /// </summary>
    public IEnumerator executeRemoveWonChips()
    {
        foreach (GameObject chip in GameObject.FindGameObjectsWithTag("payChip"))
        {
            UnityEngine.Object.Destroy(chip);
        }
        yield break;
    }

    /// <summary>
    /// Sends every payChip to the pay position of its relatedPlayerPositition seat, then sets
    /// moveMultiChips and suspends until the controller sets it back to false. The list is cleared
    /// first so that moves queued by earlier execute coroutines are not run again. A caller that
    /// yields on this coroutine resumes only after the flag is cleared.
    /// </summary>
    public IEnumerator executeMoveWonChipsToPlayerPosition()
    {
        GetComponent<NewBBCrapsControllerMultiplayer>().multiMoveChipList.Clear();
        GameObject[] chipList = GameObject.FindGameObjectsWithTag("payChip");
        for (int i = 0; i < chipList.Length; i++)
        {
            NewBBCrapsControllerMultiplayer.MultiMoveChip item;
            item.toMove = chipList[i].transform;
            item.destination = getPlayerPayPosition(chipList[i].GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition);
            GetComponent<NewBBCrapsControllerMultiplayer>().multiMoveChipList.Add(item);
            BBStaticVariable.BBLog("-----------------############# executeMoveWonChipsToPlayerPosition -------> : " + item.toMove + " pos : " + getPlayerPayPosition(chipList[i].GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition) + " posID : " + chipList[i].GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition);
        }
        GetComponent<NewBBCrapsControllerMultiplayer>().moveMultiChips = true;
        yield return new WaitUntil(() => !GetComponent<NewBBCrapsControllerMultiplayer>().moveMultiChips);
    }

    /// <summary>
    /// Seats 1 to 5 index playerPayPositions with the same number, so index 0 is never returned.
    /// Any other code, including 0 or a negative value, falls back to seat 1's position.
    /// </summary>
    private Transform getPlayerPayPosition(int code)
    {
        switch (code)
        {
            case 1:
                return GetComponent<NewBBCrapsControllerMultiplayer>().playerPayPositions[1];

            case 2:
                return GetComponent<NewBBCrapsControllerMultiplayer>().playerPayPositions[2];

            case 3:
                return GetComponent<NewBBCrapsControllerMultiplayer>().playerPayPositions[3];

            case 4:
                return GetComponent<NewBBCrapsControllerMultiplayer>().playerPayPositions[4];

            case 5:
                return GetComponent<NewBBCrapsControllerMultiplayer>().playerPayPositions[5];
        }
        return GetComponent<NewBBCrapsControllerMultiplayer>().playerPayPositions[1];
    }
}
