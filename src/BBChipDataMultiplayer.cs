using UnityEngine;

/// <summary>
/// The data of one chip on the table: its stake, its owner's seat and how it is drawn.
/// </summary>
public class BBChipDataMultiplayer : MonoBehaviour {

	public float betValue;
	public int relatedPlayerPositition;
	public string s_posID;

	public MeshRenderer meshRend;
	// One material per seat, indexed by the seat number.
	public Material[] multiplayerMatList;
	public Material doubleMat;
	public GameObject resultCanvas;

	public Transform positionToPay;
	public bool canRemoveChip = true;

	// Set when a come or don't-come chip moves into its number's box.
	public string combinedWith;
	public string combinedWithDiceResult;
}
