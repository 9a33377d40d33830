/*
 * Reports which die face touches the roller plane. Each face trigger's name is its face number,
 * and the trigger forwards that number to its single-player die, or -1 when the other collider's
 * root is tagged dice.
 */
using UnityEngine;

public class BBDiceFaceTrigger : MonoBehaviour
{
    public BBNewDiceSP _BBNewDiceSP;
    public bool isSinglePlayerDice;

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "diceRollerPlane")
        {
            int headFace = 0;
            if (other.transform.root.tag == "dice")
            {
                headFace = -1;
            }
            else
            {
                headFace = int.Parse(gameObject.name);
            }
            if (isSinglePlayerDice)
            {
                _BBNewDiceSP.diceFaceReceiver(_BBNewDiceSP.diceId, headFace);
            }
        }
    }
}
