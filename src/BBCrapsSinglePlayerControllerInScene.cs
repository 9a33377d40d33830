/*
 * Spawns the local player's character at a table seat and handles the single-player side of table
 * actions: launching dice, placing and removing bet chips, and starting the roll countdown. Bet
 * chips are scene objects tagged "betChip" whose names have the form "code#seat". Placing a chip
 * looks up the "placeChip" marker with that same name, instantiates a chip prefab from Resources
 * there, and updates bet totals and cash on the shared NewBBCrapsControllerMultiplayer. That
 * controller reference must be assigned in the scene, because Start already writes the player's
 * seat to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class BBCrapsSinglePlayerControllerInScene : MonoBehaviour {

	[Header("Must be located in Resources folder")]
	public GameObject playerPrefab_BOSS;
	public GameObject playerPrefab_CARL;
	public GameObject playerPrefab_CLAIRE;
	public GameObject playerPrefab_GRANNY;
	public GameObject playerPrefab_JUSTIN;
	public GameObject playerPrefab_LIFEFEMALE;
	public GameObject playerPrefab_LIFEMALE;
	public GameObject playerPrefab_MIA;
	public GameObject playerPrefab_MIABUSINESS;
	public GameObject playerPrefab_SOPHIA;

	/// <summary>
	/// Indexed by seat number; CreatePlayerObject uses index 1, so at least two entries are needed.
	/// </summary>
	public Transform[] spawnPointList;

	public GameObject[] playersDataOnTable;

	public AudioClip clipChipHandle;
	public AudioClip clipTap;

	public NewBBCrapsControllerMultiplayer _BBCrapsControllerMultiplayer;

	void Awake()
	{
	}

	public void setNewShooterPosition(){
	}

	/// <summary>
	/// Every "dice"-tagged object gets its rotation reset, but launchDice runs only when the
	/// controller reports a single-player game; each dice needs a BBNewDiceSP component.
	/// </summary>
	public void CallLaunchDice(Vector3 pos){
		GameObject[] _dices = GameObject.FindGameObjectsWithTag("dice");
		foreach (GameObject _dice in _dices) {
			_dice.transform.rotation = Quaternion.identity;
			if(_BBCrapsControllerMultiplayer.isSinglePlayerGame){
				_dice.GetComponent<BBNewDiceSP>().launchDice();
			}
		}
	}

	/// <summary>
	/// _data[0] is the full chip name and _data[1] the seat, which must parse as an int or
	/// int.Parse throws.
	/// </summary>
	public void RPCCallDeleteBetChip(string[] _data){
		string _chipCode = _data[0];
		int _playerPosition = int.Parse(_data[1]);

		print ("------RPCCallDeleteBetChip---------->> : " + _data[0] + " : " + _data[1] );

		deleteBetChip(_chipCode, _playerPosition);
	}

	public void RPCCallInstantiateBetChip(string[] _data){
		instantiateBetChip(_data);
	}

	public void RPCCallExecuteRoll(){
		executeCountDownStart();
	}

	/// <summary>
	/// Returns the first "placeChip" whose name matches exactly, or Vector3.zero when none does, so
	/// an unknown name puts the chip at the world origin.
	/// </summary>
	Vector3 getPlaceChipPos(string name){
		
		Vector3 finalPos = Vector3.zero;
		GameObject[] _placeChipList = GameObject.FindGameObjectsWithTag("placeChip");
		foreach (GameObject _placeChip in _placeChipList) {
			if(_placeChip.name == name){
				finalPos = _placeChip.transform.position;
				break;
			}
		}

		return finalPos;
	}

	void executeCountDownStart(){
		StartCoroutine(_BBCrapsControllerMultiplayer._executeCountDownStart());
	}

	/// <summary>
	/// The seat is read from the text after the first '#', e.g. "FIELD#1" gives 1, and a chip is
	/// removed only if that equals playerPos. Each matching chip's betValue goes back through
	/// updateCash before it is destroyed. CanRollDice is called even when nothing matched.
	/// </summary>
	void deleteBetChip(string name , int playerPos){
		string[] _tmp = name.Split('#');
		int placenum  = int.Parse(_tmp[1]);

		GameObject[] _chipList = GameObject.FindGameObjectsWithTag("betChip");
		foreach (GameObject _chip in _chipList) {
			if(_chip.name == name && placenum == playerPos ){
				_BBCrapsControllerMultiplayer.updateCash(0, _chip.GetComponent<BBChipDataMultiplayer>().betValue);
				Destroy(_chip);
			}
		}

		_BBCrapsControllerMultiplayer.CanRollDice();
	}

	/// <summary>
	/// _data holds the place code, the seat and the bet amount, e.g. {"FIELD","1","50"} builds the
	/// name "FIELD#1".
	/// </summary>
	void instantiateBetChip(string[] _data){
		string newName = _data[0]+"#"+_data[1];
		BBStaticVariable.BBLog("---------------->> instantiateBetChip -----------> Name : "  +  _data[0] + " : " + _data[1] + " : " + _data[2] + " : "+ name + " tablePos : " + _data[1] + " newname : " + newName);

		// A chip with that name already exists, so a repeated bet on the same spot and seat is
		// ignored and no cash is taken.
		if(betChipExists(newName)){
			return;
		}

		Vector3 finalPos = getPlaceChipPos(newName);
	
		GameObject BetPositionChip = Instantiate(Resources.Load("BetPositionChipMultiplayer"), finalPos, Quaternion.identity) as GameObject;
		BetPositionChip.name = newName;

		BetPositionChip.GetComponent<BBChipDataMultiplayer>().betValue = float.Parse(_data[2]);

		Text _betCash = BetPositionChip.transform.Find("valueCanvas/Canvas/ResultValue").GetComponent<Text>();
		_betCash.text = _data[2];
		
		BetPositionChip.GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition = int.Parse(_data[1]);
		BetPositionChip.GetComponent<BBChipDataMultiplayer>().s_posID = _data[1];
		// The seat picks the chip's material, so it must be a valid index into multiplayerMatList.
		BetPositionChip.GetComponent<BBChipDataMultiplayer>().meshRend.material = BetPositionChip.GetComponent<BBChipDataMultiplayer>().multiplayerMatList[int.Parse(_data[1])];
		BetPositionChip.GetComponent<BBChipDataMultiplayer>().positionToPay = BetPositionChip.transform;
		_BBCrapsControllerMultiplayer.currentCashBetted += float.Parse(_data[2]);

        // The "0,0" format groups thousands: 1500 shows "1,500 $", while a total under 10 gets a
        // leading zero, e.g. "05 $".
        _BBCrapsControllerMultiplayer.TextCurrentMoneyBeted.text = string.Format("{0:0,0}", _BBCrapsControllerMultiplayer.currentCashBetted) + " $";

        // Chips whose names contain "_PASS_" or "DONTPASS_" are locked so they cannot be taken
        // back.
        if(BetPositionChip.name.Contains("_PASS_"))
        {
            BetPositionChip.GetComponent<BBChipDataMultiplayer>().canRemoveChip = false;
        }

        if (BetPositionChip.name.Contains("DONTPASS_"))
        {
            BetPositionChip.GetComponent<BBChipDataMultiplayer>().canRemoveChip = false;
        }

		_BBCrapsControllerMultiplayer.gameObject.GetComponent<AudioSource>().PlayOneShot(_BBCrapsControllerMultiplayer.clipPutChip);

		_BBCrapsControllerMultiplayer.CanRollDice();
		// The bet is deducted from cash only after the chip and totals have been set up.
		_BBCrapsControllerMultiplayer.updateCash(0, -float.Parse(_data[2]));
	}

	bool betChipExists(string goName){
		GameObject[] _chipList = GameObject.FindGameObjectsWithTag("betChip");
		foreach (GameObject _chip in _chipList) {
			if( _chip.name == goName) {
				return true;
			}
		}
		return false;
	}

	void Start () {
		CreatePlayerObject();
	}

	/// <summary>
	/// Places a locked chip that shows "?" instead of an amount, coloured by the seat number after
	/// '#'. If no "placeChip" has the given name, the chip is created at the origin.
	/// </summary>
	void instantiateChip(string code){
		print("hhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhh instantiateChip : " + code);
		string[] _arr = code.Split('#');
		for (int i = 0; i < _arr.Length; i++) {
			print("hhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhh[" + i + "] val : " + _arr[i] );
		}

		Vector3 finalPos = Vector3.zero;
		string finalName = string.Empty;
		int placenum  = int.Parse(_arr[1]);
		GameObject[] _placeChipList = GameObject.FindGameObjectsWithTag("placeChip");
		foreach (GameObject _placeChip in _placeChipList) {
			if(_placeChip.name == code){
				finalPos = _placeChip.transform.position;
				finalName = code;
				break;
			}
		}

		GameObject BetPositionChip = Instantiate(Resources.Load("BetPositionChipMultiplayer"), finalPos, Quaternion.identity) as GameObject;
		BetPositionChip.name = finalName;

		BetPositionChip.GetComponent<BBChipDataMultiplayer>().relatedPlayerPositition = placenum;
		Text _betCash = BetPositionChip.transform.Find("valueCanvas/Canvas/ResultValue").GetComponent<Text>();
		_betCash.text = "?";
		BetPositionChip.GetComponent<BBChipDataMultiplayer>().canRemoveChip = false;
		
		BetPositionChip.GetComponent<BBChipDataMultiplayer>().meshRend.material = BetPositionChip.GetComponent<BBChipDataMultiplayer>().multiplayerMatList[placenum];
	}

	void checkForChipsOnTable(){
	}

	/// <summary>
	/// Creates the player character again when this callback runs; Start also calls
	/// CreatePlayerObject.
	/// </summary>
	void OnJoinedRoom(){
		Debug.Log("BBCrapsControllerInScene*******************************************OnJoinedRoom********************************************");
		CreatePlayerObject();
	}

	/// <summary>
	/// Always seats the player at spawn point 1. An unset "playerMultyCode" preference reads as 0
	/// and is treated as 1, which selects the SOPHIA prefab. Any code outside 1 to 10 leaves
	/// playerCharacter null.
	/// </summary>
	void CreatePlayerObject(){

		int _spawnPos = 1;
		int playerCharacterCode = PlayerPrefs.GetInt("playerMultyCode");

		if(playerCharacterCode==0)
			playerCharacterCode = 1; 

		GameObject playerCharacter=null;
		switch (playerCharacterCode) {
		case 1:
			playerCharacter = playerPrefab_SOPHIA;
			break;
		case 2:
			playerCharacter = playerPrefab_CLAIRE;
			break;
		case 3:
			playerCharacter = playerPrefab_CARL;
			break;
		case 4:
			playerCharacter = playerPrefab_JUSTIN;
			break;
		case 5:
			playerCharacter = playerPrefab_MIA;
			break;
		case 6:
			playerCharacter = playerPrefab_MIABUSINESS;
			break;
		case 7:
			playerCharacter = playerPrefab_LIFEFEMALE;
			break;
		case 8:
			playerCharacter = playerPrefab_LIFEMALE;
			break;
		case 9:
			playerCharacter = playerPrefab_GRANNY;
			break;
		case 10:
			playerCharacter = playerPrefab_BOSS;
			break;
		}

		print("playerCharacterCode toInstantite : "+playerCharacter +" : " +playerCharacterCode + " spawnPos : " +_spawnPos);
		// The seat is recorded on the controller before the character is spawned.
		_BBCrapsControllerMultiplayer.myPositionOnTable = _spawnPos;
		Instantiate(playerCharacter, spawnPointList[_spawnPos].position, spawnPointList[_spawnPos].rotation);

	}

}
