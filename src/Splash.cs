/*
 * Shows the splash for loadTime seconds and limits autorotation to the two portrait orientations.
 * It then picks the next step from internet availability, whether the save key exists, and Core's
 * socket init flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
public class Splash : MonoBehaviour
{
    private float timer;
    public GameObject tf_Info;
	public float loadTime = 5f;
    void Start()
    {
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.orientation = ScreenOrientation.Portrait;
        // Setting Portrait first starts the screen upright, then AutoRotation lets it turn only
        // between the enabled portrait orientations.
        Screen.orientation = ScreenOrientation.AutoRotation;
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        // Adds up frame deltas, so with loadTime 5 the checks run after about 5 seconds.
        while (timer < loadTime)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        // Offline with the key, tf_Info is shown instead of loading; offline without it, scene 1
        // loads.
        if (!InternetChecker.IsInternet())
        {
            if (SaveFactory.GetFactory().HasKey(TelreTia.AdsEvents.save.ToString()))
            {
                tf_Info.SetActive(true);
            }
            else
            {
                SceneManager.LoadScene(1);
            }
        }
        else
        {
            // Online with the socket not initialised: the key enables DataDisable, and no key
            // loads scene 1. If _init is true, neither branch runs.
            if (!Global.Core.Instance._socketConnect._init)
            {
                if (SaveFactory.GetFactory().HasKey(TelreTia.AdsEvents.save.ToString()))
                {
                    Global.DataDisable.Instance.Enable();
                }
            }
            if (!Global.Core.Instance._socketConnect._init)
            {
                if (!SaveFactory.GetFactory().HasKey(TelreTia.AdsEvents.save.ToString()))
                {
                    SceneManager.LoadScene(1);
                }
            }
        }
    }
}
