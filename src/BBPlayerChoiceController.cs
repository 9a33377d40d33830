/*
 * Drives a choice screen that cycles the main camera through a set of points and stores the chosen
 * option as an integer code under "playerMultyCode" in PlayerPrefs. Both the menu button and a
 * choice load the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BBPlayerChoiceController : MonoBehaviour
{
    public Transform[] cameraPos;
    int currentCamPos;
    int totCamPoints;

	// Use this for initialization
	void Start ()
    {
        // The number of points is fixed here, so positions added to the array later are not
        // included in the cycle.
        totCamPoints = cameraPos.Length;
	}

    void Awake ()
    {

    }

    public void gotMainMenuButt()
    {
        SceneManager.LoadScene(0);
    }

    public void gotChangeView()
    {
        
        // Wraps to the first point after the last one: with 3 points and a start at index 0,
        // successive calls move to indices 1, 2, 0, 1.
        if (currentCamPos + 1 == totCamPoints)
        {
           Camera.main.transform.position = cameraPos[0].position;
            currentCamPos = 0;
        }
            
        else
        {
            currentCamPos +=1;
            Camera.main.transform.position = cameraPos[currentCamPos].position;
        }
    }

    public void gotPlayerChoice (GameObject _go)
    {
        Debug.Log("gotPlayerChoice : " + _go.name);
        // A name that matches no case falls through the switch and keeps the default code of 1.
        int tmpCode = 1;
        // The name of the clicked object selects the code; each recognised name maps to one value
        // from 1 to 10.
        switch (_go.name)
        {
            case "CanvasGetPlayer_Sophia":
                tmpCode = 1;
            break;

            case "CanvasGetPlayer_Claire":
                tmpCode = 2;
            break;

            case "CanvasGetPlayer_Carl":
                tmpCode = 3;
            break;

            case "CanvasGetPlayer_Justin":
                tmpCode = 4;
            break;

            case "CanvasGetPlayer_Mia":
                tmpCode = 5;
            break;

            case "CanvasGetPlayer_MiaBusiness":
                tmpCode = 6;
            break;

            case "CanvasGetPlayer_SLFemale":
                tmpCode = 7;
            break;

            case "CanvasGetPlayer_SLMale":
                tmpCode = 8;
            break;

            case "CanvasGetPlayer_Granny":
                tmpCode = 9;
            break;

            case "CanvasGetPlayer_Boss":
                tmpCode = 10;
            break;


        }

        // Each choice overwrites the previous code under the same key before the scene is
        // reloaded.
        PlayerPrefs.SetInt("playerMultyCode", tmpCode);

        SceneManager.LoadScene(0);
    }
}
