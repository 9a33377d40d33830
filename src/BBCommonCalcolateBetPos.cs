/*
 * Settles one dice roll against the chips on the craps table by marking each chip as won or lost.
 * The coroutine executeOneAndMultiBetRollResult adds the two faces into a total. It then goes
 * through a fixed list of bet keys, asks BBCommonResultFunctions on the same GameObject which
 * chips sit on each key, and runs the matching resolver, waiting for it before moving to the next
 * key. Each resolver reports outcomes through setWonDataListValue and setLostDataListValue, and
 * some odds resolvers also call setGiveBackChipList. To pay more than even money, a resolver
 * writes a scaled betValue onto the chip only for the setWonDataListValue call, then writes the
 * stake back. Odds resolvers act only in the ComePoint phase, and the don't-pass odds resolver
 * also reads the current point from NewBBCrapsControllerMultiplayer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// The class declares no fields and keeps no state between rolls. Every resolver reaches sibling
/// components through GetComponent, so it has to sit on the same GameObject as
/// BBCommonResultFunctions. The don't-pass odds resolver also needs NewBBCrapsControllerMultiplayer
/// there when a 7 is rolled.
/// </summary>
public class BBCommonCalcolateBetPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Entry point, started as a coroutine. res holds the two die faces in x and y.
	/// waitingPointDone goes only to the line, come, field and centre resolvers, and the hard-way
	/// and pair resolvers get the raw faces instead. gPhase goes to every resolver, but only the
	/// four odds resolvers test it. The keys are checked in a fixed order: line and come odds, then
	/// field and centre one-roll bets, then hard-way and pair bets, then place bets. Each resolver
	/// is awaited through yield return StartCoroutine, so one bet type is always settled before the
	/// next lookup runs.
	/// </summary>
	public IEnumerator executeOneAndMultiBetRollResult(Vector2 res,bool waitingPointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		// Each face is truncated to int before adding, so faces (3,4) give a total of 7. The total
		// alone cannot tell 2+2 from 1+3, which is why the hard-way resolvers also receive res
		// itself.
		int intResult = (int)res.x + (int)res.y;
		// Filled by every haveBetOnBetPoint call through its out parameter and reused for each
		// key. It is read only when that call returns true, so a stale list from an earlier key is
		// never passed on.
		GameObject[] resultList;
		
		string checkingBet = "PLUS_P_ASS_";
		// Each block below repeats this pattern: look up the chips for one key, log whether any
		// were found, and resolve them only on true. To add a bet type, add one more block with
		// its key and resolver.
		bool checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLUS_P_ASS_ checkIfHaveBet : "+ checkIfHaveBet + " waitingPointDone : "+waitingPointDone);
		
		
		if(checkIfHaveBet){
			// waitingPointDone is passed on as pointDone. The pass-line odds resolver pays only
			// when this flag is set.
			yield return StartCoroutine(executePassLineOdds(resultList,intResult,waitingPointDone,gPhase));
		}
		checkingBet = "PLUS_DONT_PASS";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLUS_DONT_PASS checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			// Don't-pass odds use the same flag, but only for losses on point totals. Their payout
			// on a 7 is sized from the controller's current point.
			yield return StartCoroutine(executeDONTPassLineOdds(resultList,intResult,waitingPointDone,gPhase));
		}
		checkingBet = "PLUS_COMEODDS_";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLUS_COMEODDS_ checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeComeOddsResult(resultList,intResult,waitingPointDone,gPhase));
		}
		checkingBet = "PLUS_DONTCOMEODDS_";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLUS_DONTCOMEODDS_ checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeDONTComeOddsResult(resultList,intResult,waitingPointDone,gPhase));
		}
		checkingBet = "_FIELD_";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> _FIELD_ checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			// The field bet is settled on the total alone. Its 2 and 12 pay extra inside the
			// resolver.
			yield return StartCoroutine(executeFIELDResult(resultList,intResult,waitingPointDone,gPhase));
		}
		checkingBet = "BIG_8_6_BET";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> BIG_8_6_BET checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeBIG6And8Result(resultList,intResult,waitingPointDone,gPhase));
		}
		checkingBet = "SEVEN_BET";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> SEVEN_BET checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeSEVENBetResult(resultList,intResult,waitingPointDone,gPhase));
		}
		checkingBet = "ANYCRAPS_BET";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> ANYCRAPS_BET checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeANYCrapsBetResult(resultList,intResult,waitingPointDone,gPhase));
		}
		checkingBet = "HARD_BET_3_3";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> HARD_BET_3_3 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			// The hard-way and pair resolvers receive the Vector2 of faces in place of
			// waitingPointDone, because they must compare the individual dice.
			yield return StartCoroutine(executeHARD_3_3_BetResult(resultList,intResult,res,gPhase));
		}
		checkingBet = "HARD_BET_4_4";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> HARD_BET_4_4 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeHARD_4_4_BetResult(resultList,intResult,res,gPhase));
		}
		checkingBet = "HARD_BET_5_5";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> HARD_BET_5_5 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			 yield return StartCoroutine(executeHARD_5_5_BetResult(resultList,intResult,res,gPhase));
		}
		checkingBet = "HARD_BET_2_2";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> HARD_BET_2_2 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeHARD_2_2_BetResult(resultList,intResult,res,gPhase));
		}
		checkingBet = "HARD_BET_1_1";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> HARD_BET_1_1 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeHARD_1_1_BetResult(resultList,intResult,res,gPhase));
		}
		checkingBet = "HARD_BET_6_6";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> HARD_BET_6_6 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			 yield return StartCoroutine(executeHARD_6_6_BetResult(resultList,intResult,res,gPhase));
		}
		// HARD_BET_6_5 and HARD_BET_1_2 are resolved like the pairs above, but they match two
		// different faces in either order.
		checkingBet = "HARD_BET_6_5";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> HARD_BET_6_5 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeHARD_6_5_BetResult(resultList,intResult,res,gPhase));
		}
		checkingBet = "HARD_BET_1_2";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> HARD_BET_1_2 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executeHARD_1_2_BetResult(resultList,intResult,res,gPhase));
		}

		
		checkingBet = "PLACE_BET_4";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLACE_BET_4 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			// Place bets receive only the total and the phase. A place bet's outcome depends only
			// on whether its own number or a 7 came up.
			yield return StartCoroutine(executePLACE_4_BetResult(resultList,intResult,gPhase));
		}
		checkingBet = "PLACE_BET_5";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLACE_BET_5 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executePLACE_5_BetResult(resultList,intResult,gPhase));
		}
		checkingBet = "PLACE_BET_6";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLACE_BET_6 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executePLACE_6_BetResult(resultList,intResult,gPhase));
		}
		checkingBet = "PLACE_BET_8";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLACE_BET_8 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executePLACE_8_BetResult(resultList,intResult,gPhase));
		}
		checkingBet = "PLACE_BET_9";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLACE_BET_9 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executePLACE_9_BetResult(resultList,intResult,gPhase));
		}
		checkingBet = "PLACE_BET_10";
		checkIfHaveBet = GetComponent<BBCommonResultFunctions>().haveBetOnBetPoint(checkingBet,out resultList);
		BBStaticVariable.BBLog("executeOneAndMultiBetRollResult ------>> PLACE_BET_10 checkIfHaveBet : "+ checkIfHaveBet);
		if(checkIfHaveBet){
			yield return StartCoroutine(executePLACE_10_BetResult(resultList,intResult,gPhase));
		}
	}

	/// <summary>
	/// Place 10. A total of 10 pays betValue/5*9, a total of 7 loses, and any other total leaves
	/// the chips unmarked.
	/// </summary>
	IEnumerator executePLACE_10_BetResult(GameObject[] chipList,int res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 10 :
			foreach(GameObject chip in	chipList){			
				float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				// Worked example: a stake of 10 becomes 10/5*9 = 18. The 5f makes the division
				// floating point.
				tempActualBetValue = tempActualBetValue/5f * 9;
				// The scaled value is on the chip only while setWonDataListValue runs. The next
				// line writes the stake back, so the chip's own betValue is unchanged once the
				// loop ends. Every payout below that is more than even money uses this same write,
				// call and restore sequence.
				chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;	
				
			}				
			break;
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			break;
		}
		yield break;
	}
	/// <summary>
	/// Place 9. A total of 9 pays betValue/5*7, for example a stake of 10 gives 14. A 7 loses and
	/// other totals leave the chips unmarked.
	/// </summary>
	IEnumerator executePLACE_9_BetResult(GameObject[] chipList,int res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 9 :
			foreach(GameObject chip in	chipList){			
				float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				tempActualBetValue = tempActualBetValue/5f * 7;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;	
				
			}				
			break;
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			break;
		}
		yield break;
	}
	/// <summary>
	/// Place 8. A total of 8 pays betValue/6*7, for example a stake of 12 gives 14. A 7 loses and
	/// other totals leave the chips unmarked.
	/// </summary>
	IEnumerator executePLACE_8_BetResult(GameObject[] chipList,int res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 8 :
			foreach(GameObject chip in	chipList){			
				float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				tempActualBetValue = tempActualBetValue/6f * 7;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;	
				
			}				
			break;
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			break;
		}
		yield break;
	}
	/// <summary>
	/// Place 6 uses the same ratio as place 8. A 6 pays betValue/6*7, a 7 loses, and other totals
	/// leave the chips unmarked.
	/// </summary>
	IEnumerator executePLACE_6_BetResult(GameObject[] chipList,int res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 6 :
			foreach(GameObject chip in	chipList){			
				float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				tempActualBetValue = tempActualBetValue/6f * 7;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;	
				
			}				
			break;
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			break;
		}
		yield break;
	}
	/// <summary>
	/// Place 5. A total of 5 pays betValue/5*7, for example a stake of 5 gives 7. A 7 loses and
	/// other totals leave the chips unmarked.
	/// </summary>
	IEnumerator executePLACE_5_BetResult(GameObject[] chipList,int res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 5 :
			foreach(GameObject chip in	chipList){			
				float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				tempActualBetValue = tempActualBetValue/5f * 7;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;	
				
			}				
			break;
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			break;
		}
		yield break;
	}
	/// <summary>
	/// Place 4 uses the same ratio as place 10. A 4 pays betValue/5*9, for example 5 gives 9, and a
	/// 7 loses.
	/// </summary>
	IEnumerator executePLACE_4_BetResult(GameObject[] chipList,int res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){

		switch(res){
		case 4 :
			foreach(GameObject chip in	chipList){			
				float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				tempActualBetValue = tempActualBetValue/5f * 9;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;	
				
			}				
			break;
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			break;
		}
		yield break;
	}
	/// <summary>
	/// A 7 loses these chips. Any other total pays when the faces are 1 and 2 in either order, and
	/// loses otherwise, as this is a one-roll bet.
	/// </summary>
	IEnumerator executeHARD_1_2_BetResult(GameObject[] chipList,int res,Vector2 V2Res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){
				// The faces are compared as floats taken straight from the Vector2, so both orders
				// 1,2 and 2,1 match. Any total other than 3 can never match here and always falls
				// to the loss branch.
				if((V2Res.x==1f && V2Res.y == 2f)||(V2Res.x==2f && V2Res.y == 1f)){
					float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					// Worked example: a stake of 5 is reported to setWonDataListValue as 80.
					tempActualBetValue = tempActualBetValue*16;
					chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				}else{
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Pair bet on 5 and 6 in either order. A 7 loses, an 11 made of 5 and 6 pays betValue*16, and
	/// every other total loses in the else branch.
	/// </summary>
	IEnumerator executeHARD_6_5_BetResult(GameObject[] chipList,int res,Vector2 V2Res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){
				if((V2Res.x==6f && V2Res.y == 5f)||(V2Res.x==5f && V2Res.y == 6f)){
					float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					tempActualBetValue = tempActualBetValue*16;
					chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				}else{
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}
			}				
			break;
		}
		yield break;
	}
	IEnumerator executeHARD_6_6_BetResult(GameObject[] chipList,int res,Vector2 V2Res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){
				// Only the exact pair 6 and 6 pays. It is a one-roll bet, so every other total loses.
				if(V2Res.x==6f && V2Res.y == 6f){
					float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					// Worked example: a stake of 2 is reported as 62 for the win.
					tempActualBetValue = tempActualBetValue*31;
					chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				}else{
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Pair bet on double 1. A 7 loses, 1 and 1 pays betValue*31, and every other roll loses, since
	/// this resolver leaves no total unmarked.
	/// </summary>
	IEnumerator executeHARD_1_1_BetResult(GameObject[] chipList,int res,Vector2 V2Res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){
				if(V2Res.x==1f && V2Res.y == 1f){
					float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					tempActualBetValue = tempActualBetValue*31;
					chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				}else{
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Hard 4. A 7 loses and 2 and 2 pays betValue*8. A 4 made any other way loses, and the
	/// remaining totals leave the chips unmarked so the bet is not settled on that roll.
	/// </summary>
	IEnumerator executeHARD_2_2_BetResult(GameObject[] chipList,int res,Vector2 V2Res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 7 :
		foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){
				if(V2Res.x==2f && V2Res.y == 2f){
					float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					tempActualBetValue = tempActualBetValue*8;
					chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				}else if(res == 4 ){
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Hard 10. A 7 loses and 5 and 5 pays betValue*8, for example 5 gives 40. A 10 made as 4 and 6
	/// loses, and other totals leave the chips unmarked.
	/// </summary>
	IEnumerator executeHARD_5_5_BetResult(GameObject[] chipList,int res,Vector2 V2Res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){
				if(V2Res.x==5f && V2Res.y == 5f){
					float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					tempActualBetValue = tempActualBetValue*8;
					chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				}else if(res == 10 ){
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Hard 8. A 7 loses and 4 and 4 pays betValue*10. A total of 8 from any other faces (2 and 6,
	/// 3 and 5) loses, and other totals leave the chips unmarked.
	/// </summary>
	IEnumerator executeHARD_4_4_BetResult(GameObject[] chipList,int res,Vector2 V2Res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){

		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){
				if(V2Res.x==4f && V2Res.y == 4f){
					float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					tempActualBetValue = tempActualBetValue*10;
					chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				}else if(res == 8 ){
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Hard 6. A 7 loses and 3 and 3 pays betValue*10, for example 5 gives 50. A 6 from 1 and 5 or
	/// 2 and 4 loses, and other totals leave the chips unmarked.
	/// </summary>
	IEnumerator executeHARD_3_3_BetResult(GameObject[] chipList,int res,Vector2 V2Res,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){

		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){
				if(V2Res.x==3f && V2Res.y == 3f){
					float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
					tempActualBetValue = tempActualBetValue*10;
					chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				}else if(res == 6 ){
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Any-craps one-roll bet. A total of 2, 3 or 12 pays betValue*8, for example 5 gives 40, and
	/// every other total loses.
	/// </summary>
	IEnumerator executeANYCrapsBetResult(GameObject[] chipList,int res,bool pointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 2 :
		case 3 :
		case 12 :
			foreach(GameObject chip in	chipList){			
				float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				tempActualBetValue = tempActualBetValue*8;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Seven one-roll bet. A 7 pays betValue*5, for example 4 gives 20, and every other total
	/// loses.
	/// </summary>
	IEnumerator executeSEVENBetResult(GameObject[] chipList,int res,bool pointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){			
				float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				tempActualBetValue = tempActualBetValue*5;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
			}				
			break;
		default:
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		}
		yield break;
	}
	/// <summary>
	/// Big 6 and 8. A 7 loses, and a 6 or 8 is marked won with betValue unscaled, so the stake
	/// itself is reported as the payout. Other totals leave the chips unmarked.
	/// </summary>
	IEnumerator executeBIG6And8Result(GameObject[] chipList,int res,bool pointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		switch(res){
		case 7 :
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		case 6 :
		case 8 :
			foreach(GameObject chip in	chipList){			
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
			}				
			break;
		default:
			break;
		}
		yield break;				
	}
	IEnumerator executeFIELDResult(GameObject[] chipList,int res,bool pointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		// This variable is shared by the 2 and 12 branches and overwritten for each chip. The
		// value written back afterwards is the per-chip originalBetValue, not this one.
		float actualBetValue = 0;
		switch(res){
		case 3 :
		case 4 :
		case 9 :
		case 10 :
		case 11 :
			foreach(GameObject chip in	chipList){				
				// Totals 3, 4, 9, 10 and 11 pay even money, so the stake is reported without
				// scaling.
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
			}				
			break;
		case 2 :
			foreach(GameObject chip in	chipList){			
				float originalBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				// A 2 pays double. Worked example: a stake of 5 is reported as 10, then 5 is
				// written back.
				actualBetValue = actualBetValue * 2;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = originalBetValue;
			}				
			break;
		case 12:
			foreach(GameObject chip in	chipList){			
				float originalBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
				// A 12 pays triple. Worked example: a stake of 5 is reported as 15, then 5 is
				// written back.
				actualBetValue = actualBetValue * 3;
				chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
				GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
				chip.GetComponent<BBChipDataMultiplayer>().betValue = originalBetValue;
			}		
			break;
		default:
			// With totals ranging from 2 to 12, this branch covers 5, 6, 7 and 8, and each of
			// these loses every field chip.
			foreach(GameObject chip in	chipList){				
				GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
			}				
			break;
		}
		yield break;				
	}
	IEnumerator executeDONTComeOddsResult(GameObject[] chipList,int res,bool pointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		// In any phase other than ComePoint, the coroutine marks nothing, whatever the total.
		if(gPhase == NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComePoint){
			
			switch(res){
			case 7:
				foreach(GameObject chip in	chipList){
					// Each chip carries its own point in its name, parsed by getMarkedChipNumber.
					// The lay payout is sized from the chip's number and not from the total, which
					// is 7 here.
					int chipPoint = getMarkedChipNumber(chip.name);
					float actualBetValue = 0f;
					float tempActualBetValue = 0f;
					// Lay odds pay less than the stake. 4 or 10 pays half, 5 or 9 pays two thirds,
					// and 6 or 8 pays five sixths. Worked example: a stake of 12 on 6 is reported
					// as 10, and 9 on 5 is reported as 6.
					switch(chipPoint){
					case 4:
					case 10:
						
						 actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						 tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						tempActualBetValue = tempActualBetValue/2;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						break;
					case 5:
					case 9:
						 actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						 tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						tempActualBetValue = tempActualBetValue/3f * 2;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						break;
					case 6:
					case 8:
					
						 actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						 tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						tempActualBetValue = tempActualBetValue/6f * 5;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						break;
					}
					// The stake is written back before setGiveBackChipList, so that call sees the
					// chip's own betValue rather than the scaled payout.
					GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
					chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
					GetComponent<BBCommonResultFunctions>().setGiveBackChipList(chip);
					
				}				
				break;
			// Totals 2, 3, 11 and 12 mark no odds chips in this phase. The same empty cases appear
			// in the other odds resolvers.
			case 11:
				
				break;
			case 2:
				
				break;
			case 3:
				
				break;
			case 12:
				
				break;
			case 4:
			case 10:
				foreach(GameObject chip in	chipList){
					// A chip whose number is rolled loses. Chips with a different number are left
					// as they are.
					bool numberRolled = 
						haveBetWonOnComeODDS(res,chip.name);
					if(numberRolled){
						GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
					}
				}				
				break;
			case 5:
			case 9:
				foreach(GameObject chip in	chipList){
					bool numberRolled = 
					haveBetWonOnComeODDS(res,chip.name);
					if(numberRolled){
						GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
					}
				}				
				break;
			case 6:
			case 8:
				foreach(GameObject chip in	chipList){
					bool numberRolled = 
						haveBetWonOnComeODDS(res,chip.name);
					if(numberRolled){
						GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
					}
				}				
				break;
			}
		}
		yield break;
	}
	IEnumerator executeComeOddsResult(GameObject[] chipList,int res,bool pointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		if(gPhase == NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComePoint){
			
			switch(res){
			case 7:
				// A 7 loses every come-odds chip, whatever number each one is marked with.
				foreach(GameObject chip in	chipList){
						GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}				
				break;
			case 11:
				
				break;
			case 2:
				
				break;
			case 3:
				
				break;
			case 12:
				
				break;
			case 4:
			case 10:
				
				foreach(GameObject chip in	chipList){
					// Only a chip whose parsed number equals the total wins. Chips on other
					// numbers stay unmarked.
					bool win = 
						haveBetWonOnComeODDS(res,chip.name);
					if(win){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// True odds on 4 or 10 are two to one. Worked example: a stake of 10 is
						// reported as 20.
						tempActualBetValue = tempActualBetValue*2;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
					}
				}				
				break;
			case 5:
			case 9:
				foreach(GameObject chip in	chipList){
					bool win = 
						haveBetWonOnComeODDS(res,chip.name);
					if(win){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// True odds on 5 or 9 are three to two. Worked example: a stake of 10 is
						// reported as 15.
						tempActualBetValue = tempActualBetValue/2f * 3;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
					}
				}				
				break;
			case 6:
			case 8:
				foreach(GameObject chip in	chipList){
					bool win = 
						haveBetWonOnComeODDS(res,chip.name);
					if(win){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// betValue is a float, so /5 is floating-point division. Worked example: a
						// stake of 10 is reported as 12. Unlike pass-line odds, winning come-odds
						// chips are not passed to setGiveBackChipList.
						tempActualBetValue = tempActualBetValue/5 * 6;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
					}
				}				
				break;
			}
		}
		yield break;
	}
	IEnumerator executePassLineOdds(GameObject[] chipList,int res,bool pointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		// Like the other odds resolvers, this acts only in the ComePoint phase.
		if(gPhase == NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComePoint){
			
			switch(res){
			case 7:
				foreach(GameObject chip in	chipList){
					GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
				}				
				break;
			case 11:
				
				break;
			case 2:
				
				break;
			case 3:
				
				break;
			case 12:
				
				break;
			case 4:
			case 10:
				// Nothing here compares the total with a chip number. Whether the chips are paid
				// depends only on the total and on pointDone, and when the flag is set every chip
				// in the list is paid.
				if(pointDone){
					foreach(GameObject chip in	chipList){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// Two to one for 4 or 10. A stake of 10 is reported as 20, then written
						// back and passed to setGiveBackChipList.
						tempActualBetValue = tempActualBetValue*2;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
						GetComponent<BBCommonResultFunctions>().setGiveBackChipList(chip);
						
					}				
				}
				break;
			case 5:
			case 9:
				if(pointDone){
					foreach(GameObject chip in	chipList){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// Three to two for 5 or 9. A stake of 10 is reported as 15.
						tempActualBetValue = tempActualBetValue/2f * 3;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
						GetComponent<BBCommonResultFunctions>().setGiveBackChipList(chip);
						
					}				
				}
				break;
			case 6:
			case 8:
				if(pointDone){
					foreach(GameObject chip in	chipList){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// Six to five for 6 or 8. A stake of 10 is reported as 12.
						tempActualBetValue = tempActualBetValue/5f * 6;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
						GetComponent<BBCommonResultFunctions>().setGiveBackChipList(chip);
						
					}				
				}
				break;
			}
		}
		yield break;
	}
	IEnumerator executeDONTPassLineOdds(GameObject[] chipList,int res,bool pointDone,NewBBCrapsControllerMultiplayer.CrapsGamePhase gPhase){
		
		if(gPhase == NewBBCrapsControllerMultiplayer.CrapsGamePhase.ComePoint){
			
			switch(res){
			case 7:
				
				// The payout ratio comes from the controller's current point, not from the roll or
				// the chip names. If that value is not one of 4, 5, 6, 8, 9 or 10, no inner case
				// matches and the chips stay unmarked.
				int waitingPoint =  GetComponent<NewBBCrapsControllerMultiplayer>().currentWaitingForPoint;
				switch(waitingPoint)
				{
				case 4:
				case 10:
					
					foreach(GameObject chip in	chipList){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// Half for 4 or 10. Worked example: a stake of 20 is reported as 10.
						tempActualBetValue = tempActualBetValue/2;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
						GetComponent<BBCommonResultFunctions>().setGiveBackChipList(chip);
						
					}	
					break;
				case 5:
				case 9:
					
					foreach(GameObject chip in	chipList){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// Two thirds for 5 or 9. Worked example: a stake of 9 is reported as 6.
						tempActualBetValue = tempActualBetValue/3f * 2;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
						GetComponent<BBCommonResultFunctions>().setGiveBackChipList(chip);
						
					}	
					break;
				case 6:
				case 8:
					
					foreach(GameObject chip in	chipList){
						float actualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						float tempActualBetValue = chip.GetComponent<BBChipDataMultiplayer>().betValue;
						// Five sixths for 6 or 8. Worked example: a stake of 12 is reported as 10.
						tempActualBetValue = tempActualBetValue/6f * 5;
						chip.GetComponent<BBChipDataMultiplayer>().betValue = tempActualBetValue;
						GetComponent<BBCommonResultFunctions>().setWonDataListValue(chip);
						chip.GetComponent<BBChipDataMultiplayer>().betValue = actualBetValue;
						GetComponent<BBCommonResultFunctions>().setGiveBackChipList(chip);
						
					}	
					break;
				}
				break;
			case 11:
				
				break;
			case 2:
				
				break;
			case 3:
				
				break;
			case 12:
				
				break;
			case 4:
			case 5:
			case 6:
			case 8:
			case 9:
			case 10:
				// Any point total loses all don't-pass odds chips, but only when pointDone is set.
				// Otherwise they stay unmarked.
				if(pointDone){
					foreach(GameObject chip in	chipList){
						GetComponent<BBCommonResultFunctions>().setLostDataListValue(chip);
					}				
				}
				break;
			}
		}
		yield break;
	}
	/// <summary>
	/// Returns the number embedded in a chip's name. The text before the first '#' is split on '_',
	/// and the third piece is parsed as an int, so a name shaped like "A_B_8#3" gives 8. A name
	/// with fewer than three '_' pieces throws IndexOutOfRangeException, and a non-numeric third
	/// piece throws FormatException from int.Parse.
	/// </summary>
	int getMarkedChipNumber(string chipName){
		
		string[] splitedData = chipName.Split('#');
		string[] nameSplitted = splitedData[0].Split('_');
		return int.Parse(nameSplitted[2]);
	}
	/// <summary>
	/// Parses the chip's number the same way as getMarkedChipNumber and returns whether it equals
	/// point. It tests only for a match, so come odds use it to find winners and don't-come odds
	/// use it to find losers.
	/// </summary>
	bool haveBetWonOnComeODDS(int point,string chipName){
		
		string[] splitedData = chipName.Split('#');
		string[] nameSplitted = splitedData[0].Split('_');
		int chipNumber = int.Parse(nameSplitted[2]);
		
		//If point match on the the come odd
		return chipNumber == point;
	}
	
}
