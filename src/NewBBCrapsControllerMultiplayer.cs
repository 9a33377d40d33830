/*
 * Drives a Unity craps table for the local player. Mouse clicks place or remove chips on tagged
 * bet spots, and the dice are launched through the single-player scene controller. The two die
 * values are collected and handed to the per-phase result components, and then bets, balances and
 * the match result are refreshed. Betting spots are shown or hidden by game phase, and
 * waitingForDiceResult blocks clicks from launch until resolution. Dice and indicator moves are
 * queued in shared lists and flags that FixedUpdate steps each physics tick, and the UI Text
 * fields are found by name in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class NewBBCrapsControllerMultiplayer : MonoBehaviour
{
	/// <summary>
	/// CrapsGame Variable
	/// </summary> 
	#region UIBETVariable
	[HideInInspector]
	public float realMoneyAvailability = 0;
	[HideInInspector]
	public float realMoneyAvailabilityForMatch = 0;
	[HideInInspector]
	public float currentCashBetted = 0;
	[HideInInspector]
	public float currentCashOnTable = 0;
	[HideInInspector]
	public float currentCash = 1000000;
	[HideInInspector]
	private float selectedMoneyToBet = 100;
	#endregion

	#region BetStuffVariable
	public bool isSinglePlayerGame = true;
	#endregion

	public bool useFakeNumbers = true;
	public GameObject fakeNumberContainer;
	public GameObject[] canBetOnComeOutRoll;
	public GameObject[] canBetOnComePoint;
	public GameObject[] canBetOnComeOdds;
	public GameObject[] canBetOnDontComeOdds;
	public GameObject[] CasinoIndicatorPositionsPointsList;
	/// <summary>
	/// ComeOutRoll and ComePoint each choose which bet spots setGamePhaseBettingPos enables and
	/// which result component _gotDiceResult runs; SeveningOut has neither a spot set nor a result
	/// branch in this class.
	/// </summary>
	public enum CrapsGamePhase 
	{ 
		ComeOutRoll, 
		ComePoint,
		SeveningOut		
	}

	public BBCrapsSinglePlayerControllerInScene _BBCrapsSinglePlayerControllerInScene;
	public BBInSceneMoneyControlMultiplayer _BBInSceneMoneyControlMultiplayer;
	public CrapsGamePhase crapsGamePhase;

	public GameObject ButtonLaunchDice;
	public AudioClip clipCleanTable;
	public AudioClip clipPutChip;
	public AudioClip clipTap;
	public AudioClip clipChipHandle;
	public AudioClip clipDieShuffle;

	public GameObject crapsCanvas;

	/// <summary>
	/// Holds die 1 in x and die 2 in y while RPCGotDiceResult waits for both reports.
	/// </summary>
	private Vector2 lastDiceResult = Vector2.zero;

	private float currentRollEndResult = 0;
	private float currentRollWonResult = 0;
	private float currentRollLoseResult = 0;

	/// <summary>
	/// Number of die reports received for the current roll; at 2 the pair is forwarded.
	/// </summary>
	private int gotDiceResultCounter = 0;

	void Awake()
	{
	}


	void OnDestroy()
	{
		
	}

	/// <summary>
	/// Handles the Meat Craps Button input
	/// </summary>
	/// <param name="_go">The object reference for the button that was pressed</param>
	private void gotButtonClick(GameObject _go)
	{
		// Dispatches on the pressed button's GameObject name, so renaming a button in the scene
		// silently disables its case.
		switch (_go.name)
		{
		    case "ButtonLaunchDice":
				if (isSinglePlayerGame)
					_BBCrapsSinglePlayerControllerInScene.RPCCallExecuteRoll();
				
				// Clears the give-back tally that belongs to the previous roll before the next one
				// starts.
				tempGiveBackMoney = 0;
				break;

			case "Button_EXIT":
				// Scene build index 1 is loaded in single-player only, while the game-over button
				// below loads it in every mode.
				if (isSinglePlayerGame)
					SceneManager.LoadScene(1);
				break;
            case "Button_EXITOnGameOver":
                SceneManager.LoadScene(1);
                break;
        }
	}
						
	private void setStartingData()
	{
		// Every lookup here uses GameObject.Find by exact name, which returns null when the object
		// is missing or inactive, so the following GetComponent or text assignment throws. Start
		// calls this before updateCash, which writes to these same fields.
		TextAbsoluteMaxMoneyWonOnTable = GameObject.Find("TextAbsoluteMaxMoneyWonOnTable").GetComponent<Text>();
		TextAbsoluteMaxMoneyWonOnTable.text = string.Format("{0:0,0}", realMoneyAvailability) + " $";
		
		TextRouletteMessage = GameObject.Find("TextRouletteMessage").GetComponent<Text>();
		TextRouletteMessage.text = "Make Your Bet...";

		TextCurrentMoneyBeted = GameObject.Find("TextCurrentMoneyBeted").GetComponent<Text>();
		
		
		TextMyCash = GameObject.Find("TextMyCash").GetComponent<Text>();
		TextMyCash.text = string.Format("{0:0,0}", currentCash) + " $";

		TextMyCashOnTable = GameObject.Find("TextMyCashOnTable").GetComponent<Text>();
		TextMyCashOnTable.text = string.Format("{0:0,0}", 0) + " $";
		
		
		TextMyCashOnTableView = GameObject.Find("TextMyCashOnTableView").GetComponent<Text>();
		TextMyCashOnTableView.text = string.Format("{0:0,0}", 0) + " $";
		
		// Overwrites the zero set just above, so this label starts by showing currentCash.
		TextMyCashOnTableView.text = string.Format("{0:0,0}", currentCash) + " $";

		TextMoneyOnTableView = GameObject.Find("TextMoneyOnTableView").GetComponent<Text>();
		TextMoneyOnTableView.text = string.Format("{0:0,0}", 0) + " $";

		_indicator_ON_OFF 				= GameObject.Find("_indicator_ON_OFF").transform;
		CASINOPOS_CHIPS_CONTAINER 		= GameObject.Find("CASINOPOS_CHIPS_CONTAINER").transform;
		
		
		TextCrapsGamePhase = GameObject.Find("TextCrapsGamePhase").GetComponent<Text>();
		// Shows the enum name, for example "ComeOutRoll", as the phase label.
		TextCrapsGamePhase.text = crapsGamePhase.ToString();

		TextShooternameOnTable = GameObject.Find("TextShooternameOnTable").GetComponent<Text>();
	}


	/// <summary>
	/// Runs 3 seconds after Start through Invoke, so the roll button stays hidden until the table
	/// has settled.
	/// </summary>
	void executeMoveRollerToPlayerPos()
	{
		moveRollerPosition();

		setRollButton(false);
	}


	// Use this for initialization
	void Start()
	{
	    // The fake-number panel holds the toggle and the two dropdowns that _gotDiceResult reads
	    // to override real dice values.
	    if(useFakeNumbers){
	    	fakeNumberContainer.SetActive(true);
	    }else{
	    	fakeNumberContainer.SetActive(false);
	    }
		// Hides every spot tagged betObject and disables its collider; setGamePhaseBettingPos on
		// the next line re-enables only the spots for the current phase.
		GameObject[] game_objects = GameObject.FindGameObjectsWithTag("betObject");
		
		foreach (GameObject item in game_objects)
		{
			item.GetComponent<MeshRenderer>().enabled = false;
			item.GetComponent<Collider>().enabled = false;
		}

		setGamePhaseBettingPos();

		// Normal levels keep the persisted total; the very first run seeds it with 100000 and
		// stores it so the read below returns the same value.
		if(BBStaticVariable.currentlevelType == BBStaticVariable.LevelType.normal){
			if(PlayerPrefs.HasKey("absoluteMaxMoneyWon")){
				currentCash = PlayerPrefs.GetFloat("absoluteMaxMoneyWon");
			}else{
				currentCash = 100000;
				PlayerPrefs.SetFloat("absoluteMaxMoneyWon",currentCash);
			}
		}else{
			// Other level types use a fixed bankroll by difficulty, from 1000 for easy down to 200
			// for insane, and the persisted total is left alone.
			switch(BBStaticVariable.currentLevelDifficulty)
			{
				case BBStaticVariable.LevelDifficulty.easy:
				currentCash = 1000;
				break;
				case BBStaticVariable.LevelDifficulty.medium:
				currentCash = 600;
				break;
				case BBStaticVariable.LevelDifficulty.hard:
				currentCash = 400;
				break;
				case BBStaticVariable.LevelDifficulty.insane:
				currentCash = 200;
				break;
				
			}
		}
		
		
		// In normal levels this equals currentCash; in other levels it is the persisted total, or
		// 0 if the key has never been written, since PlayerPrefs.GetFloat returns 0 for a missing
		// key.
		realMoneyAvailability = PlayerPrefs.GetFloat("absoluteMaxMoneyWon");
		realMoneyAvailabilityForMatch = currentCash;
		setStartingData();
		
		// Adding zero still persists realMoneyAvailability and fills all four cash labels from the
		// two balances.
		updateCash(0f,0f);
		// Detaching with worldPositionStays false moves the canvas to the scene root, so it keeps
		// its local layout values as its new world values.
		crapsCanvas.transform.SetParent(null, false);

		Invoke("executeMoveRollerToPlayerPos",3f);
	}

	[HideInInspector]
	public bool moveGiveBackChipToPlayer = false;
	[HideInInspector]
	public bool onlyMoveMultiChips = false;
	[HideInInspector]
	public bool moveMultiChips = false;

	/// <summary>
	/// One settled chip from a roll: the chip object, its stake, the seat that owns it and whether
	/// the local player owns it.
	/// </summary>
	public struct LastRollDataResult{
		public GameObject theChipGO;
		public float chipValue;
		public int ownerPositionOnTable;
		public bool isLocalPlayerChip;
	}

	/// <summary>
	/// Both lists are cleared by _gotDiceResult before each roll is resolved, so they only ever
	/// describe the latest roll.
	/// </summary>
	public List<LastRollDataResult> lastRollWonData = new List<LastRollDataResult>();
    public List<LastRollDataResult> lastRollLostData = new List<LastRollDataResult>();

    /// <summary>
    /// A transform and its target, stepped by FixedUpdate until it is within 0.01 units of the
    /// target.
    /// </summary>
    public struct MultiMoveChip{
    	public Transform toMove;
    	public Transform destination;
    }

	public struct MultiWONMoveChip{
		public Transform toMove;
		public Transform destination;
	}

	/// <summary>
	/// Each list is driven by its own flag above; filling a list does nothing until the matching
	/// flag is set true.
	/// </summary>
	public List<MultiMoveChip> giveBackChipToPlayer = new List<MultiMoveChip>();
	public List<MultiMoveChip> onlyMultiMoveChipList = new List<MultiMoveChip>();
	public List<MultiMoveChip> multiMoveChipList = new List<MultiMoveChip>();

	public Transform[] rollerPositions;
	public GameObject completeRollButton;

	public Transform[] playerPayPositions;	
	[HideInInspector]
	public bool betInProgress = false;

    [HideInInspector]
	public int myPositionOnTable;

	[HideInInspector]
	public Text TextAbsoluteMaxMoneyWonOnTable;
	[HideInInspector]
	public Text TextCurrentMoneyBeted;
	
	[HideInInspector]
	public Text TextMyCash;
	[HideInInspector]
	public Text TextMyCashOnTableView;
	[HideInInspector]
	public Text TextMyCashOnTable;
	[HideInInspector]
	public Text TextMoneyOnTableView;


	[HideInInspector]
	public Text TextRouletteMessage;
	[HideInInspector]
	public Text TextCasinoCash;

	[HideInInspector]
	public Text TextCrapsGamePhase;

	[HideInInspector]
	public Text TextShooternameOnTable;

	private Text TextCurrentDicePoints;

	[HideInInspector]
	private bool waitingForDiceResult = false;
	
	
	/// <summary>
	/// Steps each queued move group and the point indicator toward their targets. Inside
	/// FixedUpdate, Time.deltaTime is the fixed timestep, so chips travel 10 units per second and
	/// the indicator travels 8 units per second.
	/// </summary>
	private void FixedUpdate()
	{
		if (moveGiveBackChipToPlayer)
		{
			float speed = 10 * Time.deltaTime;
			
			// Starts at the list size and drops by one for each entry already within 0.01 units of
			// its target. When every entry has arrived the count reaches 0 and the flag clears;
			// for example, with two dice both in place, 2 drops to 0. An empty list clears the
			// flag on the first tick.
			int listcount = giveBackChipToPlayer.Count;
			
			for (int i = 0; i < giveBackChipToPlayer.Count; i++)
			{
				giveBackChipToPlayer[i].toMove.position = Vector3.MoveTowards(giveBackChipToPlayer[i].toMove.position, giveBackChipToPlayer[i].destination.position, speed);
				
				if (Vector3.Distance(giveBackChipToPlayer[i].toMove.position, giveBackChipToPlayer[i].destination.position) < 0.01f)
				{
					listcount--;
				}
			}
			if (listcount < 1)
				moveGiveBackChipToPlayer = false;
								
		}
		
		if (onlyMoveMultiChips)
		{
			float speed = 10 * Time.deltaTime;
			
			int listcount = onlyMultiMoveChipList.Count;
			
			for (int i = 0; i < onlyMultiMoveChipList.Count; i++)
			{
				onlyMultiMoveChipList[i].toMove.position = Vector3.MoveTowards(onlyMultiMoveChipList[i].toMove.position, onlyMultiMoveChipList[i].destination.position, speed);
				
				if (Vector3.Distance(onlyMultiMoveChipList[i].toMove.position, onlyMultiMoveChipList[i].destination.position) < 0.01f)
				{									
					listcount--;
				}
			}
			if (listcount < 1)
				onlyMoveMultiChips = false;
								
		}
		
		if (moveMultiChips)
		{
			float speed = 10 * Time.deltaTime;
			
			int listcount = multiMoveChipList.Count;
			
			for (int i = 0; i < multiMoveChipList.Count; i++)
			{
				multiMoveChipList[i].toMove.position = Vector3.MoveTowards(multiMoveChipList[i].toMove.position, multiMoveChipList[i].destination.position, speed);
				
				if (Vector3.Distance(multiMoveChipList[i].toMove.position, multiMoveChipList[i].destination.position) < 0.01f)
				{
				
					listcount--;
				}
			}
			if (listcount < 1)
				moveMultiChips = false;
								
		} 
		
		// Moves the puck either to the indicator slot at currentIndicatorPosID and switches it to
		// the ON material, or back to CASINOPOS_MATCH_INDICATOR with the OFF material. In both
		// cases moveIndicator clears on arrival.
		if (moveIndicator)
		{
			float speed = 8 * Time.deltaTime;
			if(!indicatorAtTheEndIsOFF)
			{
				_indicator_ON_OFF.position = Vector3.MoveTowards(_indicator_ON_OFF.position, CasinoIndicatorPositionsPointsList[currentIndicatorPosID].transform.position, speed);
				
				if (Vector3.Distance(_indicator_ON_OFF.position, CasinoIndicatorPositionsPointsList[currentIndicatorPosID].transform.position) < 0.01f)
				{
					// The material is loaded from Resources at arrival time, and the name must
					// match an asset in a Resources folder or the cast yields null.
					_indicator_ON_OFF.gameObject.GetComponent<MeshRenderer>().material = Resources.Load("CrapsMatchIndicatorON") as Material;
					moveIndicator = false;							
				}
			}else{
				_indicator_ON_OFF.position = Vector3.MoveTowards(_indicator_ON_OFF.position, GameObject.Find("CASINOPOS_MATCH_INDICATOR").transform.position, speed);
				
				if (Vector3.Distance(_indicator_ON_OFF.position, GameObject.Find("CASINOPOS_MATCH_INDICATOR").transform.position) < 0.01f)
				{
					_indicator_ON_OFF.gameObject.GetComponent<MeshRenderer>().material = Resources.Load("CrapsMatchIndicatorOFF") as Material;
					moveIndicator = false;
				}
			}					
		} 		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Handles one left click: a click on a betObject places a chip, and a click on a betChip
		// removes it. Both paths hand the change to the single-player controller and then recount
		// the table.
		if (Input.GetMouseButtonDown(0))
		{
            if (betInProgress)
            {
                return;
            }
			if (!Camera.main)
				return;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			
			// The ray reaches 100 units from the main camera; farther colliders are not hit.
			if (Physics.Raycast(ray, out hit, 100f))
			{
				// Checked after the raycast, so no bet can be placed or removed between dice
				// launch and result resolution.
				if (waitingForDiceResult)
					return;
				
				if (hit.collider.gameObject.tag == "betObject")
				{					
					BBStaticVariable.BBLog("GetMouseButtonDown realMoneyAvailabilityForMatch : " + realMoneyAvailabilityForMatch + " selectedMoneyToBet : " + selectedMoneyToBet + " currentCashOnTable : " + currentCashOnTable);

					// Checks the table total after this stake against the match bankroll. For
					// example, with 900 on the table, a stake of 100 and a bankroll of 1000, the
					// total of 1000 is allowed; the next click would need 1100 and is refused.
					float tempVal = currentCashOnTable + selectedMoneyToBet;

					if(tempVal <= realMoneyAvailabilityForMatch)
					{
						TextCurrentMoneyBeted.text = string.Format("{0:0,0}", currentCashBetted) + " $";
						
						
						BBStaticVariable.BBLog(hit.transform.gameObject.name + " currentCashBetted : " + currentCashBetted + " currentCashOnTable : " + currentCashOnTable +" currentCash : " + currentCash);
						
						// The spot name, the seat and the stake are sent as strings, in this
						// order, to the single-player controller, which creates the chip.
						string[] data = new string[]{
							hit.transform.gameObject.name,
							myPositionOnTable.ToString(),
							selectedMoneyToBet.ToString()													
						};
						if (isSinglePlayerGame)
						{
							_BBCrapsSinglePlayerControllerInScene.RPCCallInstantiateBetChip(data);
						}
						// The table total is recounted one frame later so that the chip created by
						// the call above is included.
						StartCoroutine(setChipOnTable());
												
					}else{	
						TextRouletteMessage.text = "Hops... No Money to Bet!";			
					}
				}
				if (hit.collider.gameObject.tag == "betChip")
				{
					// Each chip carries its own canRemoveChip flag, so settled or locked bets
					// cannot be taken back.
					if (hit.collider.gameObject.GetComponent<BBChipDataMultiplayer>().canRemoveChip)
					{
						currentCashBetted -= hit.collider.gameObject.GetComponent<BBChipDataMultiplayer>().betValue;

						// Clamps at zero so a removal can never drive the bet tally negative.
						if(currentCashBetted < 0){
							currentCashBetted = 0;
						}

						TextCurrentMoneyBeted.text = string.Format("{0:0,0}", currentCashBetted) + " $";
						
						// Only the chip name and the seat are needed to identify the chip for
						// deletion.
						string[] data = new string[]{
							hit.transform.gameObject.name,								
							myPositionOnTable.ToString()	
						};
						
						if (isSinglePlayerGame)
						{
							_BBCrapsSinglePlayerControllerInScene.RPCCallDeleteBetChip(data);
						}
						StartCoroutine(setChipOnTable());

						this.GetComponent<AudioSource>().PlayOneShot(clipPutChip);
					}else{
						TextRouletteMessage.text = "Ops... Cant Remove This Bet!";
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Waits until the end of the frame so that chips just created or destroyed are reflected in
	/// the tag search. It then sums betValue into currentCashOnTable and both table labels; an
	/// empty table gives 0.
	/// </summary>
	private IEnumerator setChipOnTable()
    {
		yield return new WaitForEndOfFrame();
		
		float onTableChipVal = 0;
		
		GameObject[] tableChip = GameObject.FindGameObjectsWithTag("betChip");
		
		foreach (GameObject item in tableChip)
		{
			onTableChipVal += item.GetComponent<BBChipDataMultiplayer>().betValue;
		}
		
		currentCashOnTable = onTableChipVal;
		
		TextMyCashOnTable.text = string.Format("{0:0,0}", onTableChipVal) + " $";
		
		TextMoneyOnTableView.text = string.Format("{0:0,0}", onTableChipVal) + " $";
	}

	public void CanRollDice()
	{
		StartCoroutine(checkForChips());
	}

	/// <summary>
	/// Shows the roll button when at least one betChip exists and hides it otherwise; the coroutine
	/// ends without waiting.
	/// </summary>
	private IEnumerator checkForChips()
	{
		GameObject[] chip = GameObject.FindGameObjectsWithTag("betChip");
		
		BBStaticVariable.BBLog("CanRollDice ----> " + chip.Length);
		
		if (chip.Length > 0)
		{
			setRollButton(true);
		}
		else
		{
			setRollButton(false);
		}
		yield break;
    }

	/// <summary>
	/// Both branches return 1, so seat 1 is treated as the roller in every mode.
	/// </summary>
	public int getRollerPosition()
	{
		if (isSinglePlayerGame)
		{
			return 1;					
		}
		return 1;
	}
	
	private void setRollerPosition(int code)
	{
		if (isSinglePlayerGame)
		{
			
		}
	}

	private void moveRollerPosition()
	{
		if (isSinglePlayerGame)
		{
			return;
		}
	}
	
	/// <summary>
	/// In single-player the button follows wantShow directly; otherwise it can be shown only to the
	/// player whose seat equals the roller position.
	/// </summary>
	public void setRollButton(bool wantShow)
	{

		BBStaticVariable.BBLog ("%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%### setRollButton ### ---> wantShow : " + wantShow + " currentIndicatorPosID : " + currentIndicatorPosID + "  myPositionOnTable: " + myPositionOnTable);
		if (isSinglePlayerGame)
		{
			completeRollButton.SetActive(wantShow);
			return;
		}
				
		if (getRollerPosition() == myPositionOnTable)
		{
			completeRollButton.SetActive(wantShow);
		}else
		{
			completeRollButton.SetActive(false);
		}
	}
		
	/// <summary>
	/// Plays the shuffle sound, waits 1.5 seconds, then launches the dice from diceSpawnPoint1 only
	/// if at least one chip is on the table. The launch sets waitingForDiceResult and hides the bet
	/// spots, and the guard at the top makes a second call during a pending roll return at once.
	/// </summary>
	private IEnumerator dieShuffle()
	{
		BBStaticVariable.BBLog ("### dieShuffle ### ---> waitingForDiceResult : " + waitingForDiceResult);
		if (waitingForDiceResult)
			yield break;
				
		yield return new WaitForSeconds(0.01f);
		
		this.GetComponent<AudioSource>().PlayOneShot(clipDieShuffle);
		
		yield return new WaitForSeconds(1.5f);

		GameObject[] haveChipList = GameObject.FindGameObjectsWithTag("betChip");
		
		if (haveChipList.Length > 0)
		{
			// When the UI container's toggle image is the sprite named "Windowed", the container
			// is sent its hide/show message before the dice fly; with DontRequireReceiver, a
			// missing handler is ignored.
			if(GameObject.Find("CrapsUIContainer").GetComponent<BBDrawContainerControl>().imageHideContainer.sprite.name == "Windowed")
			{
				GameObject.Find("CrapsUIContainer").SendMessage("gotHideShowContailnerButton",this.gameObject,SendMessageOptions.DontRequireReceiver);
			}
			
			Vector3 tempSpawnLoc = GameObject.Find("diceSpawnPoint1").transform.position;
						
			if (isSinglePlayerGame)
			{
				_BBCrapsSinglePlayerControllerInScene.CallLaunchDice(tempSpawnLoc);
			}
			
			// Set after the launch call; from here Update rejects clicks until _gotDiceResult
			// clears it.
			waitingForDiceResult = true;
			setAllBettingPointsAfterDicelaunch(false);
			
		}else{
			TextRouletteMessage.text = "Please Bet Before Roll...";
			TextRouletteMessage.color = Color.red;
		}	
	}

	

	/// <summary>
	/// Hides the roll button, starts the shuffle coroutine and zeroes the per-roll win, loss and
	/// net figures along with their three labels. The labels are found by name and must exist in
	/// the scene.
	/// </summary>
	private void executeRoolLaunch()
	{
		setRollButton(false);
		StartCoroutine(dieShuffle());
		
		TextRouletteMessage.text = "Good Luck!";
		TextRouletteMessage.color = Color.green;

		currentRollEndResult = 0;
		currentRollWonResult = 0;
		currentRollLoseResult = 0;

		GameObject.Find("TextLoseThisRoll").GetComponent<Text>().text = currentRollLoseResult.ToString();
		GameObject.Find("TextWonThisRoll").GetComponent<Text>().text = currentRollWonResult.ToString();
		GameObject.Find("TextResultThisRoll").GetComponent<Text>().text = currentRollEndResult.ToString();
	}

	/// <summary>
	/// Resets both dice to upright rotation and then launches. Single-player launches at once;
	/// other modes play ten one-second countdown clips, 10 seconds in all, first. At least two
	/// objects must be tagged "dice", or the indexing throws.
	/// </summary>
	public IEnumerator _executeCountDownStart()
	{
		GameObject[] dices = GameObject.FindGameObjectsWithTag("dice");

		dices[0].transform.rotation = Quaternion.identity;
		dices[1].transform.rotation = Quaternion.identity;

		if (isSinglePlayerGame)
		{
			executeRoolLaunch();
			yield break;
		}

		AudioSource aSource = this.GetComponent<AudioSource>();

		AudioClip _1 = Resources.Load("countDown_1") as AudioClip;
		AudioClip _2 = Resources.Load("countDown_2") as AudioClip;
		AudioClip _3 = Resources.Load("countDown_3") as AudioClip;
		AudioClip _4 = Resources.Load("countDown_4") as AudioClip;
		AudioClip _5 = Resources.Load("countDown_5") as AudioClip;
		AudioClip _6 = Resources.Load("countDown_6") as AudioClip;
		AudioClip _7 = Resources.Load("countDown_7") as AudioClip;
		AudioClip _8 = Resources.Load("countDown_8") as AudioClip;
		AudioClip _9 = Resources.Load("countDown_9") as AudioClip;
		AudioClip _10 = Resources.Load("countDown_10") as AudioClip;

		aSource.PlayOneShot(_10);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_9);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_8);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_7);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_6);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_5);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_4);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_3);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_2);
		yield return new WaitForSeconds(1f);
		aSource.PlayOneShot(_1);
		yield return new WaitForSeconds(1f);

		executeRoolLaunch();
	}

	/// <summary>
	/// moveDiceToStartingPos starts first, so it sets moveMultiChips true right away and
	/// _gotDiceResult then waits for the dice to reach their rest markers before resolving.
	/// </summary>
	private void fireRPCGotDiceResult(Vector2 res)
	{		
		StartCoroutine(moveDiceToStartingPos());
		StartCoroutine(_gotDiceResult(res));

		gotDiceResultCounter = 0;
		lastDiceResult = Vector2.zero;
	}
	
	/// <summary>
	/// Collects one report per die: diceId 1 fills x, diceId 2 fills y, and any other id is
	/// ignored. When the counter reaches 2, the pair is forwarded.
	/// </summary>
	void RPCGotDiceResult(Vector2 res,int diceId)
	{
		if(diceId == 1)
        {
			// Vector2 indexer 0 is the x component, so only the first value of each report is used
			// as the die face.
			lastDiceResult.x = res[0];
            gotDiceResultCounter++;
		}
        if (diceId == 2)
        {
			lastDiceResult.y = res[0];
			gotDiceResultCounter++;
		}
        if(gotDiceResultCounter == 2)
        {
			if (crapsGamePhase == CrapsGamePhase.ComePoint)
			{
				int total = (int)lastDiceResult.x + (int)lastDiceResult.y;

				if (total == 7)
				{

				}

			}

            if (isSinglePlayerGame)
            {
               fireRPCGotDiceResult(lastDiceResult);	
            }
            // Cleared here as well as in fireRPCGotDiceResult, so the next roll starts from zero
            // in either path.
            lastDiceResult = Vector2.zero;
        }
	}

	/// <summary>
	/// Entry point for die reports; a report is processed only when the local seat equals the
	/// roller seat, which getRollerPosition gives as 1.
	/// </summary>
	public void gotDiceResult(Vector2 res,int diceId)
	{
		int rollerPos = getRollerPosition();

		if (rollerPos == myPositionOnTable)
		{			
			RPCGotDiceResult(res,diceId);
			
		}
	}
		
	/// <summary>
	/// Resolves a completed roll: it waits for the dice move, optionally substitutes test values,
	/// runs the phase's result component and the shared chip payout and removal steps, then
	/// computes the match result and re-shows the roll button.
	/// </summary>
	private IEnumerator _gotDiceResult(Vector2 res)
	{
		// moveMultiChips was set true by moveDiceToStartingPos and is cleared by FixedUpdate once
		// both dice reach their markers.
		yield return new WaitUntil(()=>GetComponent<NewBBCrapsControllerMultiplayer>().moveMultiChips == false);

		if(useFakeNumbers)
		{
            if (GameObject.Find("ToggleWantFakeNumber").GetComponent<Toggle>().isOn)
            {
				// Dropdown values are zero-based, so adding 1 gives the die face; for example,
				// index 3 becomes 4.
				res.x = GameObject.Find("Dropdown_1").GetComponent<Dropdown>().value + 1;
				res.y = GameObject.Find("Dropdown_2").GetComponent<Dropdown>().value + 1;
			}
		}
        
        Debug.Log("###NewBBCrapsControllerMultiplayer###---_gotDiceResult > : " + res);

		TextRouletteMessage.text = "Please Wait Calculating The Result...";
		TextRouletteMessage.color = Color.red;
		
		// An x value of -1 marks an invalid roll: the roll is not scored, the launch button is
		// re-enabled and clicks are allowed again.
		if (res.x == -1)
		{
			TextRouletteMessage.text = "Sorry Bad Dice Roll, Please Repeat...";
			TextRouletteMessage.color = Color.red;
			
			waitingForDiceResult = false;
			ButtonLaunchDice.SetActive(true);
			
		}
		else
		{
			
			// Clears the previous roll's records and the dice move list, so the result components
			// fill them fresh.
			lastRollWonData.Clear();
			lastRollLostData.Clear();
			multiMoveChipList.Clear();
            pointsSound(res);
			moveMultiChips = false;
			switch (crapsGamePhase)
			{
				case CrapsGamePhase.ComeOutRoll:									
                    // Each step is awaited in turn: scoring, a 1-second pause, moving won chips to
                    // players, another pause, then removing won and lost chips.
                    yield return StartCoroutine(GetComponent<BBRollResultControllerComeOutRoll>().executeComeOutRollResult(res));
                    
                    yield return new WaitForSeconds(1f);

                    yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeMoveWonChipsToPlayerPosition());

                    yield return new WaitForSeconds(1f);

                    yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeRemoveWonChips());

                    yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeRemoveLostChips());
					
					waitingForDiceResult = false;
					break;
				case CrapsGamePhase.ComePoint:					
					yield return StartCoroutine(GetComponent<BBRollResultControllerComePoint>().executeComePointResult(res));

                    yield return new WaitForSeconds(1f);

                    yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeMoveWonChipsToPlayerPosition());

                    yield return new WaitForSeconds(1f);

                    yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeRemoveWonChips());
					
					yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeRemoveLostChips());
					
					// Come-point resolution has an extra step that removes the chips being given
					// back.
					yield return StartCoroutine(GetComponent<BBCommonResultFunctions>().executeRemoveGiveBackChip());
						
					waitingForDiceResult = false;
					break;
			}
			
			TextRouletteMessage.text = "Done...";
			TextRouletteMessage.color = Color.green;
			
			// Re-applies the bet-spot visibility for whatever phase is current after scoring.
			setGamePhaseBettingPos();
		}

		// Runs after both the invalid-roll branch and the scored branch, before the roll button is
		// shown again.
		yield return StartCoroutine(_BBInSceneMoneyControlMultiplayer.calcolateMatchResult());

		setRollButton(true);
		moveRollerPosition();
	}

	/// <summary>
	/// Turns off the dice colliders and physics and makes them kinematic, so the scripted move
	/// toward _indicator_DICE_AFTER_ROLL_1 and _2 is not disturbed by the physics engine.
	/// FixedUpdate performs the move, and the trailing 1-second wait does not delay the caller,
	/// which does not yield on it.
	/// </summary>
	private IEnumerator moveDiceToStartingPos()
	{
		multiMoveChipList.Clear();
		
		GameObject[] dices = GameObject.FindGameObjectsWithTag("dice");
		
		dices[0].GetComponent<BoxCollider>().enabled = false;
		dices[1].GetComponent<BoxCollider>().enabled = false;
		
		dices[0].GetComponent<Rigidbody>().useGravity = false;
		dices[0].GetComponent<Rigidbody>().isKinematic = true;
		
		dices[1].GetComponent<Rigidbody>().useGravity = false;
		dices[1].GetComponent<Rigidbody>().isKinematic = true;
		
		MultiMoveChip multiList = new MultiMoveChip();
		
		multiList.toMove = dices[0].transform;
		multiList.destination = GameObject.Find("_indicator_DICE_AFTER_ROLL_1").transform;
		
		multiMoveChipList.Add(multiList);
		
		MultiMoveChip multiList2 = new MultiMoveChip();
		
		multiList2.toMove = dices[1].transform;
		multiList2.destination = GameObject.Find("_indicator_DICE_AFTER_ROLL_2").transform;
		
		multiMoveChipList.Add(multiList2);
		
		moveMultiChips = true;
		
		yield return new WaitForSeconds(1);
	}

    /// <summary>
    /// Picks the voice clip by face pair regardless of order, naming it with the smaller face
    /// first; for example, (5,2) plays voice_2_5. Values outside 1 to 6 play nothing.
    /// </summary>
    void pointsSound(Vector2 diceRes)
    {
        if (diceRes.x == 1 && diceRes.y == 1)
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_1_1") as AudioClip);
        }
        else if ((diceRes.x == 1 && diceRes.y == 2) || (diceRes.x == 2 && diceRes.y == 1))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_1_2") as AudioClip);
        }
        else if ((diceRes.x == 1 && diceRes.y == 3) || (diceRes.x == 3 && diceRes.y == 1))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_1_3") as AudioClip);
        }
        else if ((diceRes.x == 1 && diceRes.y == 4) || (diceRes.x == 4 && diceRes.y == 1))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_1_4") as AudioClip);
        }
        else if ((diceRes.x == 1 && diceRes.y == 5) || (diceRes.x == 5 && diceRes.y == 1))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_1_5") as AudioClip);
        }
        else if ((diceRes.x == 1 && diceRes.y == 6) || (diceRes.x == 6 && diceRes.y == 1))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_1_6") as AudioClip);
        }
        else if (diceRes.x == 2 && diceRes.y == 2)
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_2_2") as AudioClip);
        }
        else if ((diceRes.x == 2 && diceRes.y == 3) || (diceRes.x == 3 && diceRes.y == 2))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_2_3") as AudioClip);
        }
        else if ((diceRes.x == 2 && diceRes.y == 4) || (diceRes.x == 4 && diceRes.y == 2))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_2_4") as AudioClip);
        }
        else if ((diceRes.x == 2 && diceRes.y == 5) || (diceRes.x == 5 && diceRes.y == 2))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_2_5") as AudioClip);
        }
        else if ((diceRes.x == 2 && diceRes.y == 6) || (diceRes.x == 6 && diceRes.y == 2))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_2_6") as AudioClip);
        }
        else if (diceRes.x == 3 && diceRes.y == 3)
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_3_3") as AudioClip);
        }
        else if ((diceRes.x == 3 && diceRes.y == 4) || (diceRes.x == 4 && diceRes.y == 3))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_3_4") as AudioClip);
        }
        else if ((diceRes.x == 3 && diceRes.y == 5) || (diceRes.x == 5 && diceRes.y == 3))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_3_5") as AudioClip);
        }
        else if ((diceRes.x == 3 && diceRes.y == 6) || (diceRes.x == 6 && diceRes.y == 3))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_3_6") as AudioClip);
        }
        else if (diceRes.x == 4 && diceRes.y == 4)
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_4_4") as AudioClip);
        }
        else if ((diceRes.x == 4 && diceRes.y == 5) || (diceRes.x == 5 && diceRes.y == 4))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_4_5") as AudioClip);
        }
        else if ((diceRes.x == 4 && diceRes.y == 6) || (diceRes.x == 6 && diceRes.y == 4))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_4_6") as AudioClip);
        }
        else if (diceRes.x == 5 && diceRes.y == 5)
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_5_5") as AudioClip);
        }
        else if ((diceRes.x == 5 && diceRes.y == 6) || (diceRes.x == 6 && diceRes.y == 5))
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_5_6") as AudioClip);
        }
        else if (diceRes.x == 6 && diceRes.y == 6)
        {
            this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("voice_6_6") as AudioClip);
        }
    }

	/// <summary>
	/// Toggles the colliders and renderers of the come-out and come-point spots together; the two
	/// odds arrays are left untouched.
	/// </summary>
	private void setAllBettingPointsAfterDicelaunch(bool wantActive)
	{
		foreach (var item in canBetOnComeOutRoll)
		{
			item.GetComponent<BoxCollider>().enabled = wantActive;
			item.GetComponent<MeshRenderer>().enabled = wantActive;
		}

		foreach (var item in canBetOnComePoint)
		{
			item.GetComponent<BoxCollider>().enabled = wantActive;
			item.GetComponent<MeshRenderer>().enabled = wantActive;
		}
	}

	[HideInInspector]
	public int currentIndicatorPosID = 0;

	/// <summary>
	/// Hides every come-out and come-point spot first, then enables the set for the current phase,
	/// so spots from the other phase never stay active. In ComeOutRoll the spots are also tinted
	/// green; in SeveningOut all stay hidden.
	/// </summary>
	private void setGamePhaseBettingPos()
	{
		foreach (var item in canBetOnComeOutRoll)
		{
			item.GetComponent<BoxCollider>().enabled = false;
			item.GetComponent<MeshRenderer>().enabled = false;
		}

		foreach (var item in canBetOnComePoint)
		{
			item.GetComponent<BoxCollider>().enabled = false;
			item.GetComponent<MeshRenderer>().enabled = false;
		}

		switch (crapsGamePhase)
		{
			case CrapsGamePhase.ComeOutRoll:
				foreach (var item in canBetOnComeOutRoll)
				{
					item.GetComponent<MeshRenderer>().enabled = true;
					item.GetComponent<MeshRenderer>().material.color = Color.green;
					item.GetComponent<Collider>().enabled = true;
				}
				break;
			case CrapsGamePhase.ComePoint:

				foreach (var item in canBetOnComePoint)
				{
					// "PLUS_COME" also matches names containing "PLUS_COMEODDS", so the odds spots
					// go through the check below as well.
					if(item.name.Contains("PLUS_COME") || item.name.Contains("PLUS_DONTCOME"))
                    {
						if (checkPLUSbet(item))
                        {
							item.GetComponent<MeshRenderer>().enabled = true;
							item.GetComponent<Collider>().enabled = true;
						}
						else
						{
							item.GetComponent<MeshRenderer>().enabled = false;
							item.GetComponent<Collider>().enabled = false;
						}						
                    }
                    else
                    {
						item.GetComponent<MeshRenderer>().enabled = true;
						item.GetComponent<Collider>().enabled = true;
					}
				}

				break;
		}
	}

    /// <summary>
    /// Enables an odds spot only when the local player already has a matching come or don't-come
    /// bet on that number. It does this by looking for a GameObject with a built name; the spot
    /// name needs an integer as its third underscore-separated part, or int.Parse throws.
    /// </summary>
    bool checkPLUSbet(GameObject betPoint)
    {
		string[] tmp = betPoint.name.Split('_');
		int val = int.Parse(tmp[2]);

		string tmpS = string.Empty;

		if (betPoint.name.Contains("PLUS_COMEODDS_"))
        {
			// For example, the spot "PLUS_COMEODDS_6" at seat 1 looks for the object
			// "#6#INBOX_#COME##1".
			tmpS = "#" + val + "#INBOX_#COME##" + myPositionOnTable.ToString();
		}
		if (betPoint.name.Contains("PLUS_DONTCOMEODDS_"))
		{
			tmpS = "#" + val + "#INBOX_#DONTCOME##" + myPositionOnTable.ToString();
		}
		return GameObject.Find(tmpS) != null;
    }


    public Transform CASINOPOS_CHIPS_CONTAINER;
	private Transform _indicator_ON_OFF;
	[HideInInspector]
	public bool moveIndicator = false;
	[HideInInspector]
	public bool indicatorAtTheEndIsOFF = false;
    [HideInInspector]
	public int currentWaitingForPoint;
	
	[HideInInspector]
	public float tempGiveBackMoney = 0;
	
	public void OnEndDrag(BaseEventData eventData)
	{
		BBStaticVariable.BBLog("Got end drag");
	}

	public RectTransform rectToDrag;
	
	/// <summary>
	/// Moves rectToDrag by the pointer's per-event delta in screen space; events that are not
	/// pointer events are ignored.
	/// </summary>
	public void OnDrag(BaseEventData eventData)
	{
		PointerEventData pointerData = eventData as PointerEventData;

		if (pointerData == null)
		{
			return;
		}
		Vector3 tempPos = rectToDrag.position;
		tempPos.x = tempPos.x + pointerData.delta.x;
		tempPos.y = tempPos.y + pointerData.delta.y;
		rectToDrag.position = tempPos;

	}


	/// <summary>
	/// Adds the deltas to the two balances, writes the whole-game total to PlayerPrefs on every
	/// call, and refreshes four labels. TextMyCashOnTable is also written with the chip total by
	/// setChipOnTable, so the last writer wins.
	/// </summary>
	public void updateCash(float valToUpdateTotal, float valToUpdateForMatch)
	{
		realMoneyAvailability += valToUpdateTotal;
		
		PlayerPrefs.SetFloat("absoluteMaxMoneyWon",realMoneyAvailability);
		
		realMoneyAvailabilityForMatch += valToUpdateForMatch;
		TextMyCash.text = string.Format("{0:0,0}", realMoneyAvailability) + " $";
		TextMyCashOnTable.text = string.Format("{0:0,0}", realMoneyAvailabilityForMatch) + " $";
		TextAbsoluteMaxMoneyWonOnTable.text = string.Format("{0:0,0}", realMoneyAvailability) + " $";
		TextMyCashOnTableView.text = string.Format("{0:0,0}", realMoneyAvailabilityForMatch) + " $";
	}
	
	/// <summary>
	/// Sums betValue over all betChip objects in single-player; other modes return 0.
	/// </summary>
	public float getBetsOnTable()
	{     
		
		if (isSinglePlayerGame)
		{
			GameObject[] game_objects = GameObject.FindGameObjectsWithTag("betChip");
			
			float totalBetValue = 0;
			
			foreach (GameObject item in game_objects)
			{
				totalBetValue += item.GetComponent<BBChipDataMultiplayer>().betValue;
			}
			return totalBetValue;
		}
		else
		{
			return 0;
		}
	}
	
	public GameObject WindowMatchResult;
	
		
	private Button buttBet_100;
	private Button buttBet_200;

	/// <summary>
	/// Looks up the two stake buttons once, resets both to white, then highlights the chosen one
	/// and sets selectedMoneyToBet. Any other button name leaves the stake unchanged with neither
	/// button highlighted.
	/// </summary>
	private void gotBetSelection(GameObject _go)
	{
		Debug.Log("gotBetSelection : " + _go.name);
		if (!buttBet_100)
		{
			buttBet_100 = GameObject.Find("ButtonBet_100").GetComponent<Button>();
			buttBet_200 = GameObject.Find("ButtonBet_200").GetComponent<Button>();

		}
		
		buttBet_100.GetComponent<Image>().color = Color.white;
		buttBet_200.GetComponent<Image>().color = Color.white;
		
		if (_go.name == "ButtonBet_100")
		{
            selectedMoneyToBet = 100;
			buttBet_100.GetComponent<Image>().color = Color.yellow;
		}
		if (_go.name == "ButtonBet_200")
		{
            selectedMoneyToBet = 200;
			buttBet_200.GetComponent<Image>().color = Color.yellow;
		}
	}
}
