/*
 * Throws a physics die from its start position toward a second spawn point with random spin and
 * force, then watches it in FixedUpdate until it comes to rest. Five seconds after it settles, the
 * die reports the face value that diceFaceReceiver last stored to the multiplayer controller, and
 * then disables its colliders until the next launch. GetDiceCount reads the face from the die's
 * current orientation instead, and does not depend on the received value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BBNewDiceSP : MonoBehaviour
{
    public int diceId = 1;
    public int diceCount;
    public NewBBCrapsControllerMultiplayer _NewBBCrapsControllerMultiplayer;

    private bool isRolling;
    private bool impulsePending;
    private int faceResult;

    internal Vector3 initPos;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody>().solverIterations = 250;
        // On the first activation, OnEnable runs before Start, so this replaces the transform
        // position that OnEnable stored.
        initPos = GameObject.Find("diceSpawnPoint1").transform.position;
    }

    private void OnEnable()
    {
        initPos = transform.position;
    }

    public int GetDiceCount()
    {
        diceCount = 0;
        regularDiceCount();
        return diceCount;
    }

    /// <summary>
    /// Each test passes when that local axis is within about 53° of world up (dot above 0.6). Two
    /// tests can pass at once when the die sits near an edge, and the later one wins. If no axis
    /// passes, diceCount stays 0.
    /// </summary>
    void regularDiceCount()
    {
        if (Vector3.Dot(transform.forward, Vector3.up) > 0.6f)
        {
            Debug.Log("regularDiceCount : 1 : " + diceId);
            diceCount = 1;
        }
        if (Vector3.Dot(-transform.forward, Vector3.up) > 0.6f)
        {
            Debug.Log("regularDiceCount : 6 : " + diceId);
            diceCount = 6;
        }
        if (Vector3.Dot(transform.up, Vector3.up) > 0.6f)
        {
            Debug.Log("regularDiceCount : 5 : " + diceId);
            diceCount = 5;
        }
        if (Vector3.Dot(-transform.up, Vector3.up) > 0.6f)
        {
            Debug.Log("regularDiceCount : 2 : " + diceId);
            diceCount = 2;
        }
        if (Vector3.Dot(transform.right, Vector3.up) > 0.6f)
        {
            Debug.Log("regularDiceCount : 4 : " + diceId);
            diceCount = 4;
        }
        if (Vector3.Dot(-transform.right, Vector3.up) > 0.6f)
        {
            Debug.Log("regularDiceCount : 3 : " + diceId);
            diceCount = 3;
        }
    }

    void addForce( Vector3 lastPos)
    {
        // The torque uses the target before it is raised, with the two positions treated as
        // vectors for the spin axis.
        GetComponent<Rigidbody>().AddTorque(Vector3.Cross(lastPos, initPos) * Random.Range(900f, 1100f), ForceMode.Impulse);
        lastPos.y += 12f;
        // The force points from initPos toward the raised target and grows with distance. For
        // example, a distance of 10 gives 400–600 times the mass.
        GetComponent<Rigidbody>().AddForce((lastPos - initPos).normalized * Vector3.Distance(lastPos, initPos) * Random.Range(40f,  60f) * GetComponent<Rigidbody>().mass);
    }

    void enableTheDice()
    {
        // The integer overload of Random.Range excludes its upper bound, so each angle falls
        // between 0 and 179 degrees.
        transform.rotation = Quaternion.Euler(Random.Range(0, 180), Random.Range(0, 180), Random.Range(0, 180));
    }


    public void launchDice()
    {
        // These colliders are switched back on here because getResult turns them off after each
        // result.
        Collider[] allColl = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider c in allColl)
        {
            c.enabled = true;
        }
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
        enableTheDice();
        addForce(GameObject.Find("diceSpawnPoint2").transform.position);
        isRolling = true;
        impulsePending = true;
    }

    void FixedUpdate()
    {
        if (!isRolling)
        {
            return;
        }

        // The throw's forces become velocity only in the physics step after this call, so the
        // first step after a launch is not taken for a die at rest.
        if (impulsePending)
        {
            impulsePending = false;
            return;
        }

        // Only linear speed is checked, so the coroutine starts once per launch because isRolling
        // is cleared first.
        if (GetComponent<Rigidbody>().velocity.magnitude <= 0.05f)
        {
            isRolling = false;
            StartCoroutine(getResult());
            GetComponent<Rigidbody>().ResetInertiaTensor();
        }
    }



    IEnumerator getResult()
    {
        yield return new WaitForSeconds(5);
        Vector2 res;
        // If no face was received for this die, the value sent is the previous one, or 0 before
        // any face arrives.
        res.x = faceResult;
        res.y = 0;
        diceCount = faceResult;
        _NewBBCrapsControllerMultiplayer.gotDiceResult(res, diceId);
        Collider[] allColl = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider c in allColl)
        {
            c.enabled = false;
        }
    }

    public void diceFaceReceiver(int _diceId, int face)
    {
        // Calls meant for other dice are ignored, so one receiver can be shared by every die.
        if (diceId == _diceId)
        {
            faceResult = face;
        }
    }
}
