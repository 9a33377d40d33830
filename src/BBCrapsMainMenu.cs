/*
 * Drives the main menu: it keeps the screen in landscape, shows a rewarded ad after a random
 * delay, and asks for a nickname on first run. It also keeps the saved bankroll under the
 * PlayerPrefs key absoluteMaxMoneyWon, resetting it to 100,000 whenever it is below 10,000. Button
 * clicks are dispatched by the clicked object's name. They switch panels, load the single-player
 * or multiplayer scene, or start store purchases whose callbacks add money or disable ads.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BBCrapsMainMenu : MonoBehaviour
{
    public GameObject settingsView;
    public GameObject mainMenuView;
    
    public AudioClip clipTap;
    public GameObject guideScrollView;
    private float currentAbsoluteMoneyCash;

    public GameObject getNickContainer;
    public Text TextAbsoluteMoneyWon;

    /// <summary>
    /// Setting LandscapeLeft and then AutoRotation starts the screen in landscape, then allows
    /// rotation only between the two landscape sides enabled above.
    /// </summary>
    private void Awake()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.orientation = ScreenOrientation.AutoRotation;

        StartCoroutine(ShowAds());
    }

    private IEnumerator ShowAds()
    {
        // The int overload of Random.Range excludes the maximum, so the wait is 1 to 99 whole
        // seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 100));

        if (Global.Core.isAdsEnable)
        {
            // The callback is empty, so finishing or skipping the video changes nothing here.
            TalroDor.Ads.AdsManager.instance.ShowRewardedVideo(b =>
            {

            });
        }
    }

    private IEnumerator hideGetNick()
    {
        Debug.Log("**************************hideGetNick*********************");
        getNickContainer.SetActive(false);
        mainMenuView.SetActive(true);
        yield return new WaitForSeconds(0.001f);
    }


    public void onDropDownChange(GameObject _go)
    {
        int value = _go.GetComponent<Dropdown>().value;

        switch (_go.name)
        {
            case "DropdownBuyMoney":
                break;
            case "DropDownAvatar":
                PlayerPrefs.SetInt("MyAvatarCode", value);
                break;
        }
        Debug.Log("[BBMainMenuController][onDropDownChange] : " + _go.name + " - " + value + " - avatarCode : " + PlayerPrefs.GetInt("MyAvatarCode"));
    }

    /// <summary>
    /// Without a saved PlayerNickName the nickname panel is shown; ButtonSaveNick later stores the
    /// typed text and hides the panel.
    /// </summary>
    private void Start()
    {
        if (PlayerPrefs.HasKey("PlayerNickName"))
        {
        }

        else
        {
            getNickContainer.SetActive(true);
        }

        Debug.Log("PlayerNickName : " + PlayerPrefs.GetString("PlayerNickName"));


        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(BBStaticVariable.GetCountryCodeViaIP());



        // A stored value below 10,000 is reset to 100,000 in PlayerPrefs, but
        // currentAbsoluteMoneyCash keeps the low value. With 5,000 stored, the text first reads
        // 5,000 $ in red, and the last block below then replaces it with 100,000 $.
        if (PlayerPrefs.HasKey("absoluteMaxMoneyWon"))
        {
            this.currentAbsoluteMoneyCash = PlayerPrefs.GetFloat("absoluteMaxMoneyWon");
            if (this.currentAbsoluteMoneyCash < 10000)
            {
                PlayerPrefs.SetFloat("absoluteMaxMoneyWon", 100000);
            }
        }
        else
        {
            PlayerPrefs.SetFloat("absoluteMaxMoneyWon", 100000);

            this.currentAbsoluteMoneyCash = PlayerPrefs.GetFloat("absoluteMaxMoneyWon");
        }

        // The 0,0 format adds group separators, so 100000 becomes 100,000.
        this.TextAbsoluteMoneyWon.text = string.Format("{0:0,0}", currentAbsoluteMoneyCash) + " $";


        // Only a bankroll strictly above 100,000 shows green; exactly 100,000, the starting
        // amount, shows red.
        if (currentAbsoluteMoneyCash > 100000)
        {
            this.TextAbsoluteMoneyWon.color = Color.green;
        }
        else
        {
            this.TextAbsoluteMoneyWon.color = Color.red;
        }


        if (currentAbsoluteMoneyCash < 10000)
        {
            PlayerPrefs.SetFloat("absoluteMaxMoneyWon", 100000);
            this.TextAbsoluteMoneyWon.text = string.Format("{0:0,0}", PlayerPrefs.GetFloat("absoluteMaxMoneyWon")) + " $";
        }
    }




    /// <summary>
    /// Adds one million to the in-memory bankroll and saves it, then refreshes the label. It is
    /// used as the purchase callback for ButtonBUYOneMillion.
    /// </summary>
    public void PlusMoney()
    {
        currentAbsoluteMoneyCash += 1000000;

        PlayerPrefs.SetFloat("absoluteMaxMoneyWon", currentAbsoluteMoneyCash);

        this.TextAbsoluteMoneyWon.text = string.Format("{0:0,0}", currentAbsoluteMoneyCash) + " $";
    }

    /// <summary>
    /// Plays the tap sound, then branches on the clicked object's name. Names with an empty case,
    /// or with no case at all, only play the sound.
    /// </summary>
    private void gotButtonClick(GameObject _go)
    {
        GetComponent<AudioSource>().PlayOneShot(this.clipTap);

        switch (_go.name)
        {
            case "ButtonRestoreTransacions":
                break;

            case "ButtonPlay":
                // Needs an object named SettingControllerRoot that has a BBSettingsController,
                // since GameObject.Find returns null when nothing matches.
                GameObject.Find("SettingControllerRoot").GetComponent<BBSettingsController>().setGameTypeAndDifficulty();
                SceneManager.LoadScene("CrapsSinglePlayerScene");
                break;

            case "ButtonSaveNick":
                PlayerPrefs.SetString("PlayerNickName", getNickContainer.GetComponentInChildren<InputField>().text);
                StartCoroutine(hideGetNick());
                break;

            case "ButtonGuide":
                this.guideScrollView.SetActive(true);
                this.mainMenuView.SetActive(false);
                break;

            case "ButtonGuideClose":
                this.guideScrollView.SetActive(false);
                this.mainMenuView.SetActive(true);
                break;

            case "ButtonGameCenter":
                break;

            case "ButtonRanking":
                break;

            case "ButtonAchievements":
                break;


            case "ButtonBUYOneMillion":
                Global.UnityStore.Buy("one_million", result => PlusMoney());
                break;

            case "ButtonBUYRemoveADV":
                Global.UnityStore.Buy("remove_ads", checkWaitingForBuyResponceBUYRemoveADV);
                break;

            case "ButtonSettings":
                this.settingsView.SetActive(true);
                this.mainMenuView.SetActive(false);
                break;

            case "ButtonPlayMultiplayer":

                BBStaticVariable.currentlevelType = BBStaticVariable.LevelType.normal;
                SceneManager.LoadScene("MultiplayerMainMenu");
                break;
        }
    }

    /// <summary>
    /// Turns ads off when the store calls back; the result string is not examined.
    /// </summary>
    private void checkWaitingForBuyResponceBUYRemoveADV(string result)
    {
        Global.Core.Instance.DisableAds();
    }
}
