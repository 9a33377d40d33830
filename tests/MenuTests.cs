using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static bool On(string toggle) { return Go(toggle).GetComponent<Toggle>().isOn; }

    [Fact]
    public void Main_menu_asks_for_a_nick_once_and_opens_its_views()
    {
        MainMenu(withNick: false);
        // A new data folder shows the start balance of 100,000 $.
        Assert.Equal("100,000 $", Text("TextAbsoluteMoneyWon"));
        Do("type NickINPUT Bob");
        Do("click ButtonSaveNick");
        Assert.Equal("Bob", PlayerPrefs.GetString("PlayerNickName"));
        Assert.Null(Go("GetNickContainer"));

        Do("click ButtonGuide");
        Assert.Null(Go("MainMenuView"));
        Do("click ButtonGuideClose");
        Do("click ButtonSettings");
        Assert.NotNull(Go("SettingsView"));
        Do("click ButtonSettingsExit");
        Assert.NotNull(Go("MainMenuView"));
        Assert.Null(Go("SettingsView"));

        // A second visit without setting a nick relies on Bob saved above, so the prompt stays
        // away.
        MainMenu(withNick: false);
        Assert.Null(Go("GetNickContainer"));
        Do("click ButtonPlayMultiplayer");
        Assert.Equal(Host.Scenes.Multiplayer, Scene);
        Assert.Equal(BBStaticVariable.LevelType.normal, BBStaticVariable.currentlevelType);
    }

    [Fact]
    public void Main_menu_resets_a_low_balance_and_colours_it_by_the_start_amount()
    {
        PlayerPrefs.SetFloat("absoluteMaxMoneyWon", 250000);
        MainMenu();
        // A stored 250,000 is shown as it is, in green; 5,000 is replaced by 100,000 in prefs and
        // on screen, in red.
        Assert.Equal("250,000 $", Text("TextAbsoluteMoneyWon"));
        Assert.Equal(Color.green, Go("TextAbsoluteMoneyWon").GetComponent<Text>().color);

        PlayerPrefs.SetFloat("absoluteMaxMoneyWon", 5000);
        MainMenu();
        Assert.Equal("100,000 $", Text("TextAbsoluteMoneyWon"));
        Assert.Equal(100000, PlayerPrefs.GetFloat("absoluteMaxMoneyWon"));
        Assert.Equal(Color.red, Go("TextAbsoluteMoneyWon").GetComponent<Text>().color);
    }

    [Fact]
    public void Main_menu_shows_a_rewarded_video_while_ads_are_on()
    {
        StartServer();
        Engine.LoadNow(0);
        Until(() => Scene == Host.Scenes.MainMenu, 30);
        int ads = 0;
        // Counts finished Vungle ads from here on; 100 seconds on the menu give one, and with ads
        // off a reload of scene 1 adds none.
        Vungle.onAdFinishedEvent += (place, args) => ads++;
        Run(100);
        Assert.Equal(1, ads);

        Global.Core.isAdsEnable = false;
        Engine.LoadNow(1);
        Run(100);
        Assert.Equal(1, ads);
    }

    [Fact]
    public void Settings_save_their_codes_and_restore_them_on_the_next_visit()
    {
        MainMenu();
        Do("click ButtonSettings");
        Do("click ToggleGameDifficulty_HARD");
        Do("click ToggleTeen");
        Do("click ToggleFEMALE");
        Do("select DropDownAvatar 3");
        Do("click ToggleGameNormal");
        // Free play removes ToggleDifficulty; the codes read back are HARD 2, Teen 2, playerIsMALE
        // 1 after FEMALE, and avatar 3.
        Assert.Null(Go("ToggleDifficulty"));
        Assert.Equal(new[] { 2, 2, 1, 3 }, new[] { "difficultySaved", "yearsOldCode", "playerIsMALE", "MyAvatarCode" }.Select(k => PlayerPrefs.GetInt(k)));

        MainMenu();
        Do("click ButtonSettings");
        Assert.True(On("ToggleGameDifficulty_HARD") && !On("ToggleGameDifficulty_EASY"));
        Assert.True(On("ToggleTeen") && !On("ToggleMan"));
        Assert.True(On("ToggleFEMALE") && !On("ToggleMALE"));
        Assert.Equal(3, Go("DropDownAvatar").GetComponent<Dropdown>().value);
    }

    [Fact]
    public void Buying_money_in_the_settings_adds_to_the_balance_by_index()
    {
        MainMenu();
        Do("click ButtonSettings");
        // Index 1 adds 10,000, taking 100,000 to 110,000; indices 3 then 0 add 5,000 between them,
        // reaching 115,000.
        Do("select DropdownBuyMoney 1");
        Assert.Equal(110000, PlayerPrefs.GetFloat("absoluteMaxMoneyWon"));
        Assert.Equal("110,000 $", Text("TextAbsoluteMoneyWon"));
        Do("select DropdownBuyMoney 3");
        Do("select DropdownBuyMoney 0");
        Assert.Equal(115000, PlayerPrefs.GetFloat("absoluteMaxMoneyWon"));
    }

    [Fact]
    public void Buy_buttons_change_nothing_unpaid_and_add_a_million_or_turn_ads_off_once_paid()
    {
        MainMenu();
        Do("click ButtonBUYOneMillion");
        Do("click ButtonBUYRemoveADV");
        Assert.Equal("100,000 $", Text("TextAbsoluteMoneyWon"));
        Assert.Equal(100000, PlayerPrefs.GetFloat("absoluteMaxMoneyWon"));
        Assert.True(Global.Core.isAdsEnable);

        // Called before each paid click: 100,000 plus a million gives 1,100,000.
        UnityEngine.Purchasing.UnityPurchasing.PayNextPurchase();
        Do("click ButtonBUYOneMillion");
        Assert.Equal("1,100,000 $", Text("TextAbsoluteMoneyWon"));
        Assert.Equal(1100000, PlayerPrefs.GetFloat("absoluteMaxMoneyWon"));
        UnityEngine.Purchasing.UnityPurchasing.PayNextPurchase();
        Do("click ButtonBUYRemoveADV");
        Assert.False(Global.Core.isAdsEnable);

        // Fresh is a restart over the same data folder, so the bought million and the ads setting
        // must come from saved state.
        Fresh();
        MainMenu();
        Assert.False(Global.Core.isAdsEnable);
        Assert.Equal("1,100,000 $", Text("TextAbsoluteMoneyWon"));
    }

    [Fact]
    public void Character_choice_cycles_the_views_and_seats_the_chosen_character_at_the_table()
    {
        MainMenu();
        Do("click ButtonSettings");
        Do("click ButtonCharacterChoice");
        Assert.Equal(Host.Scenes.PlayerChoice, Scene);
        Do("click ButtonChangeView");
        // One click moves the camera to CameraPos1; three bring it back to CameraPos0.
        Assert.Equal(Go("CameraPos1").transform.position, Camera.main.transform.position);
        Do("click ButtonChangeView");
        Do("click ButtonChangeView");
        Assert.Equal(Go("CameraPos0").transform.position, Camera.main.transform.position);
        Do("click CanvasGetPlayer_Carl");
        // Choosing Carl saves code 3 and returns to the splash; the table then spawns Carl's clone
        // at SpawnPoint_1.
        Assert.Equal(3, PlayerPrefs.GetInt("playerMultyCode"));
        Assert.Equal(Host.Scenes.Splash, Scene);

        Table();
        GameObject carl = Object.FindObjectOfType<BBSinglePlayerCharacterController>().gameObject;
        Assert.Equal("Carl(Clone)", carl.name);
        Assert.Equal(Go("SpawnPoint_1").transform.position, carl.transform.position);
    }

    [Fact]
    public void Fonts_are_set_on_every_text_but_inputs_hidden_ones_too()
    {
        MainMenu(withNick: false);
        // The true argument takes inactive objects too, which is why the hidden TextGuide is
        // found; TextNickINPUT must keep no font.
        Text[] texts = Go("Canvas").GetComponentsInChildren<Text>(true);
        Assert.All(texts.Where(t => !t.name.Contains("INPUT")), t => Assert.Equal("GameFont", t.font.name));
        Assert.Null(texts.Single(t => t.name == "TextNickINPUT").font);
        Assert.Contains(texts, t => t.name == "TextGuide");
    }
}
