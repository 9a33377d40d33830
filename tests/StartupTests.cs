/*
 * Startup tests load scene 0, the splash, under chosen reachability, saved config, screen size and
 * test server states. They check which scene it reaches, what the server records and what ends up
 * stored. Several tests run phases separated by Fresh, and they rely on stored values carrying
 * over from one phase to the next. Without StartServer the server side is treated as down.
 */
using System;
using System.Linq;
using Global;
using TalroDor.Ads;
using TelreTia;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StartupTests : GameTest
{
    /// <summary>
    /// An empty JSON object saved under the config key is enough to send the splash down its
    /// saved-config branch.
    /// </summary>
    void SaveConfigKey()
    {
        SaveFactory.Init();
        SaveFactory.GetFactory().SaveS(AdsEvents.save.ToString(), "{}");
    }

    [Fact]
    public void Splash_offline_goes_to_the_main_menu_after_its_load_time()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.LoadNow(0);
        // The splash is still shown at 4.9 s and gone by 5.2 s, so its offline load time falls
        // between the two.
        Run(4.9f);
        Assert.Equal(Host.Scenes.Splash, Scene);
        Run(0.3f);
        Assert.Equal(Host.Scenes.MainMenu, Scene);
    }

    [Fact]
    public void Splash_branches_on_the_saved_config_when_offline_or_the_socket_is_down()
    {
        SaveConfigKey();
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.LoadNow(0);
        // With a saved config and no network, the splash stays and shows the no-internet text.
        Run(6);
        Assert.Equal(Host.Scenes.Splash, Scene);
        Assert.NotNull(Go("TextNoInternet"));

        Fresh();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Screen.SetResolution(720, 1280, false);
        Engine.LoadNow(0);
        Run(6);
        Assert.Equal(Host.Scenes.Splash, Scene);
        // With the network reachable but no server started, the splash also stays, and the
        // portrait screen size selects the portrait data-disable image.
        Assert.True(Go("ImageDataDisablePortrait").GetComponent<Image>().enabled);

        Fresh();
        SaveFactory.Init();
        SaveFactory.GetFactory().DeleteKey(AdsEvents.save.ToString());
        Engine.LoadNow(0);
        Run(6);
        // Once the config key is deleted, the same offline start continues to the main menu.
        Assert.Equal(Host.Scenes.MainMenu, Scene);
    }

    [Fact]
    public void Startup_reports_to_the_server_applies_its_config_and_sends_the_install_once()
    {
        StartServer();
        Engine.LoadNow(0);
        Until(() => Scene == Host.Scenes.MainMenu, 30);
        // The first start records one each of install, enter_game and data, and the data reply is
        // saved into the config key.
        Assert.Single(ServerEvents("install"));
        Assert.Single(ServerEvents("enter_game"));
        Assert.Single(ServerEvents("data"));
        Assert.Contains("android_link", SaveFactory.GetFactory().GetS(AdsEvents.save.ToString()));

        Fresh();
        Engine.LoadNow(0);
        Until(() => Scene == Host.Scenes.MainMenu, 30);
        // A second start after Fresh sends no new install but a second enter_game.
        Assert.Single(ServerEvents("install"));
        Assert.Equal(2, ServerEvents("enter_game").Length);
    }

    [Fact]
    public void Disabled_ads_stay_off_after_a_restart_and_the_config_skips_the_video()
    {
        StartServer();
        Engine.LoadNow(0);
        Engine.Frame();
        // Ads are disabled during the first start; after the restart no rewarded ad finishes and
        // the flag stays off, while the data event is still sent.
        Core.Instance.DisableAds();

        Fresh();
        int ads = 0;
        Engine.LoadNow(0);
        Engine.Frame();
        Vungle.onAdFinishedEvent += (place, args) => ads++;
        Until(() => Scene == Host.Scenes.MainMenu, 30);
        Assert.False(Core.isAdsEnable);
        Assert.Equal(0, ads);
        Assert.NotEmpty(ServerEvents("data"));
    }

    [Fact]
    public void Attribution_packs_multi_groups_by_their_first_field()
    {
        Environment.SetEnvironmentVariable("APPSFLYER_CONVERSION_DATA",
            "{\"media_source\":\"fb\",\"campaign\":\"spring\",\"af_sub1\":\"s1\",\"adset\":\"x\",\"adset_id\":\"5\",\"af_ad\":\"ad9\"}");
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.LoadNow(0);
        Engine.Frame();
        // Keys missing from the conversion data appear as 0 in the packed string. The adset pair
        // sits in one slot joined by |.
        Assert.Equal("uts_fb_utm_s1_ucmp_spring_ucnt_aid|x|0|as.id|5_lid_0_ofid_0_key_0_aid_ad9", AppsFlyerController.GetUserInfo());
        Assert.Equal("spring", AppsFlyerController.CA);
        Assert.Equal("fb", AppsFlyerController.MR);
        Assert.True(Core.Instance.loadStage["init_ref"]);

        Fresh();
        Environment.SetEnvironmentVariable("APPSFLYER_CONVERSION_DATA", "{\"af_adset\":\"a1\",\"adset\":\"x\",\"adgroup\":\"g1\",\"af_ad\":\"ad9\"}");
        Engine.LoadNow(0);
        Engine.Frame();
        // Here af_adset alone fills that group slot and adgroup, not af_ad, fills the final ad
        // slot.
        Assert.Equal("uts_0_utm_0_ucmp_0_ucnt_a1_lid_0_ofid_0_key_0_aid_g1", AppsFlyerController.GetUserInfo());
    }

    [Fact]
    public void Store_answers_unpaid_unless_the_test_pays_and_drops_unknown_products()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.LoadNow(0);
        Engine.Frame();
        string bought = null;
        // Without PayNextPurchase the purchase callback never runs.
        UnityStore.Buy("one_million", id => bought = id);
        Assert.Null(bought);

        UnityPurchasing.PayNextPurchase();
        UnityStore.Buy("unknown", id => bought = id);
        Assert.Null(bought);
        // The pending payment is not used up by the dropped unknown product, so the known one is
        // delivered.
        UnityStore.Buy("one_million", id => bought = id);
        Assert.Equal("one_million", bought);
    }

    [Fact]
    public void Rewarded_video_plays_from_the_scene_manager_and_fails_without_one()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.LoadNow(0);
        Engine.Frame();
        Assert.True(Core.Instance.loadStage["init_ads"]);
        bool? watched = null;
        // After ads are initialised on scene 0, the rewarded video reports true synchronously;
        // from scene 1 the same call reports false.
        Singleton<AdsManager>.instance.ShowRewardedVideo(b => watched = b);
        Assert.True(watched);

        Fresh();
        Engine.LoadNow(1);
        watched = null;
        AdsManager.instance.ShowRewardedVideo(b => watched = b);
        Assert.False(watched);
    }

    [Fact]
    public void Promo_item_of_the_config_is_shown_over_the_main_menu_by_orientation_and_hidden_after_its_duration()
    {
        StartServer();
        Screen.SetResolution(720, 1280, false);
        Engine.LoadNow(0);
        Until(() => Scene == Host.Scenes.MainMenu, 30);

        Assert.Equal("PromoPortrait", Go("Back").GetComponent<Image>().sprite.name);
        // In portrait 720 × 1280 the promo panel is 360 × 640, compared by vector length to three
        // decimals; a turn to landscape swaps the sprite on the next frame.
        Assert.Equal(new Vector2(360, 640).magnitude, Go("Main").GetComponent<RectTransform>().sizeDelta.magnitude, 3);
        Screen.SetResolution(1280, 720, false);
        Engine.Frame();
        Assert.Equal("PromoLandscape", Go("Back").GetComponent<Image>().sprite.name);
        Run(3);
        // After 3 s the popup is destroyed and the config key is still stored.
        Assert.Null(Go("TelreTiaPopup"));
        Assert.True(SaveFactory.GetFactory().HasKey(AdsEvents.save.ToString()));
    }

    [Fact]
    public void TelreTiaMono_hands_messages_to_its_subscriber_and_drops_them_without_one()
    {
        Engine.LoadNow(4);
        GameObject go = new GameObject("TelreTiaMono");
        TelreTiaMono mono = go.AddComponent<TelreTiaMono>();
        // A message sent before OnChangeAds is set is dropped without error; only the later one
        // reaches the subscriber.
        go.SendMessage("DListener", "dropped");
        string got = null;
        mono.OnChangeAds = d => got = d;
        go.SendMessage("DListener", "ads_on");
        Assert.Equal("ads_on", got);
    }

    [Fact]
    public void DataDisable_shows_the_image_of_the_orientation_and_follows_a_turn()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.LoadNow(0);
        Image landscape = Go("ImageDataDisableLandscape").GetComponent<Image>(), portrait = Go("ImageDataDisablePortrait").GetComponent<Image>();
        Engine.Frame();
        // Neither image shows until Enable, which picks the image for the current orientation. The
        // next frame after a resize swaps it.
        Assert.False(landscape.enabled || portrait.enabled);
        DataDisable.Instance.Enable();
        Assert.True(landscape.enabled && !portrait.enabled);
        Screen.SetResolution(720, 1280, false);
        Engine.Frame();
        Assert.True(portrait.enabled && !landscape.enabled);
    }
}
