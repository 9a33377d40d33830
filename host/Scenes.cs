// The host's part of Unity: the objects each scene of the game holds, and the prefabs its scripts instantiate.
using System.Collections.Generic;
using System.Linq;
using Global;
using TalroDor.Ads;
using TelreTia;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static class Scenes
    {
        public const string Splash = "Splash", MainMenu = "MainMenu", Table = "CrapsSinglePlayerScene",
            PlayerChoice = "PlayerChoiceScene", Multiplayer = "MultiplayerMainMenu";

        public static readonly string[] Characters = { "Sophia", "Claire", "Carl", "Justin", "Mia", "MiaBusiness", "SLFemale", "SLMale", "Granny", "Boss" };

        static readonly string[] CommonBets = { "_FIELD_", "BIG_8_6_BET", "SEVEN_BET", "ANYCRAPS_BET", "HARD_BET_1_1", "HARD_BET_1_2",
            "HARD_BET_2_2", "HARD_BET_3_3", "HARD_BET_4_4", "HARD_BET_5_5", "HARD_BET_6_5", "HARD_BET_6_6",
            "PLACE_BET_4", "PLACE_BET_5", "PLACE_BET_6", "PLACE_BET_8", "PLACE_BET_9", "PLACE_BET_10" };
        static readonly int[] Points = { 4, 5, 6, 8, 9, 10 };

        static Dictionary<string, GameObject> characters;

        /// <summary>Registers the five scenes and the chip prefab, as the build settings and Resources folder would.</summary>
        public static void Register()
        {
            Engine.RegisterScene(0, Splash, BuildSplash);
            Engine.RegisterScene(1, MainMenu, BuildMainMenu);
            Engine.RegisterScene(2, Table, BuildTable);
            Engine.RegisterScene(3, PlayerChoice, BuildPlayerChoice);
            Engine.RegisterScene(4, Multiplayer, () => { });
            Engine.RegisterResource("BetPositionChipMultiplayer", ChipPrefab());
            characters = Characters.ToDictionary(n => n, CharacterPrefab);
        }

        static GameObject ChipPrefab()
        {
            GameObject chip = Engine.Prefab("BetPositionChipMultiplayer");
            chip.tag = "betChip";
            chip.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.1f, 0.8f);
            MeshRenderer rend = chip.AddComponent<MeshRenderer>();
            BBChipDataMultiplayer data = chip.AddComponent<BBChipDataMultiplayer>();
            data.meshRend = rend;
            data.multiplayerMatList = Enumerable.Range(0, 6).Select(i => Mat("ChipSeat" + i)).ToArray();
            data.doubleMat = Mat("ChipDouble");
            Transform canvas = Obj("Canvas", Obj("valueCanvas", chip.transform).transform).transform;
            Label("ResultValue", canvas);
            data.resultCanvas = Obj("resultCanvas", chip.transform, active: false);
            return chip;
        }

        static GameObject CharacterPrefab(string name)
        {
            GameObject character = Engine.Prefab(name);
            character.AddComponent<Animator>().layerCount = 2;
            character.AddComponent<BBSinglePlayerCharacterController>().canMove = true;
            return character;
        }

        static void BuildSplash()
        {
            // The promo popup lives under Core, which stays across scenes, so it shows over the main menu.
            GameObject core = Obj("Core");
            core.AddComponent<Core>();
            Splash splash = Obj("Splash").AddComponent<Splash>();
            splash.tf_Info = Obj("TextNoInternet", splash.transform, active: false);
            Label("InfoText", splash.tf_Info.transform, "No connection: please connect to the internet and start again.");

            DataDisable disable = Obj("DataDisable").AddComponent<DataDisable>();
            disable.imgL = Obj("ImageDataDisableLandscape", disable.transform).AddComponent<Image>();
            disable.imgP = Obj("ImageDataDisablePortrait", disable.transform).AddComponent<Image>();
            disable.imgL.sprite = new Sprite { name = "DataDisableLandscape" };
            disable.imgP.sprite = new Sprite { name = "DataDisablePortrait" };

            GameObject ads = Obj("AdsManager");
            ads.AddComponent<AdsManager>();
            ads.AddComponent<AAVungleController>().adIds = new AdIds { gameVungleID = "craps-app", placementVungleID = "REWARDED-1" };

            TelreTiaPopup popup = Obj("TelreTiaPopup", core.transform, active: false).AddComponent<TelreTiaPopup>();
            Set(popup, "backgrounds", new[] { new Sprite { name = "PromoPortrait" }, new Sprite { name = "PromoLandscape" } });
            Set(popup, "mainRect", Obj("Main", popup.transform).AddComponent<RectTransform>());
            Set(popup, "back", Obj("Back", popup.transform).AddComponent<Image>());
            Set(popup, "btnShow", Button("ButtonPromoShow", popup.transform, null, null));
            Set(popup, "btnClose", Button("ButtonPromoClose", popup.transform, null, null));
        }

        static void BuildMainMenu()
        {
            BBCrapsMainMenu menu = Obj("MainMenu").AddComponent<BBCrapsMainMenu>();
            menu.gameObject.AddComponent<AudioSource>();
            menu.clipTap = Clip("tap", 0.2f);
            GameObject m = menu.gameObject;

            Transform canvas = Obj("Canvas").transform;
            canvas.gameObject.AddComponent<BBSetFont>()._font = new Font { name = "GameFont" };

            menu.mainMenuView = Obj("MainMenuView", canvas);
            Transform view = menu.mainMenuView.transform;
            menu.TextAbsoluteMoneyWon = Label("TextAbsoluteMoneyWon", canvas);
            menu.TextAbsoluteMoneyWon.gameObject.tag = "GameController";
            foreach (string b in new[] { "ButtonPlay", "ButtonGuide", "ButtonSettings", "ButtonPlayMultiplayer", "ButtonRestoreTransacions",
                "ButtonGameCenter", "ButtonRanking", "ButtonAchievements", "ButtonBUYOneMillion", "ButtonBUYRemoveADV" })
                Button(b, view, m, "gotButtonClick");

            menu.guideScrollView = Obj("GuideScrollView", canvas, active: false);
            Label("TextGuide", menu.guideScrollView.transform, "Place chips on the table, then roll the dice.");
            Button("ButtonGuideClose", menu.guideScrollView.transform, m, "gotButtonClick");

            menu.getNickContainer = Obj("GetNickContainer", canvas, active: false);
            Label("TextNickTitle", menu.getNickContainer.transform, "Choose your nick");
            GameObject nick = Obj("NickINPUT", menu.getNickContainer.transform);
            nick.AddComponent<InputField>();
            Label("TextNickINPUT", nick.transform);
            Button("ButtonSaveNick", menu.getNickContainer.transform, m, "gotButtonClick");

            GameObject root = Obj("SettingControllerRoot");
            BBSettingsController settings = root.AddComponent<BBSettingsController>();
            menu.settingsView = settings.thisSettingsView = Obj("SettingsView", canvas, active: false);
            settings.mainMenuView = menu.mainMenuView;
            Transform sv = settings.thisSettingsView.transform;
            settings.gameTypeToggleList = new[] { Toggle("ToggleGameMatch", sv, root, "onChangeToggleGameType", true), Toggle("ToggleGameNormal", sv, root, "onChangeToggleGameType") };
            settings.toggleDifficulty = Obj("ToggleDifficulty", sv);
            settings.gameDifficultyToggleList = new[] { "EASY", "NORMAL", "HARD", "INSANE" }
                .Select(d => Toggle("ToggleGameDifficulty_" + d, settings.toggleDifficulty.transform, root, "onChangeToggleDifficulty")).ToArray();
            settings.playerYearsOldToggle = new[] { "ToggleMan", "ToggleYoung", "ToggleTeen", "ToggleOld" }
                .Select(n => Toggle(n, sv, root, "onChangeToggleYearsOld")).ToArray();
            settings.playerMaleFemaleToggle = new[] { Toggle("ToggleMALE", sv, root, "onChangeToggleMaleFemale"), Toggle("ToggleFEMALE", sv, root, "onChangeToggleMaleFemale") };
            settings.DropDownAvatar = Dropdown("DropDownAvatar", sv, root, "onDropDownChange");
            Dropdown("DropdownBuyMoney", sv, root, "onDropDownChange");
            foreach (string b in new[] { "ButtonSettingsExit", "ButtonCharacterChoice", "ButtonBuyProVersion" })
                Button(b, sv, root, "gotButtonClick");
        }

        static void BuildPlayerChoice()
        {
            GameObject camera = Obj("Main Camera", null, new Vector3(0, 2, -6), "MainCamera");
            camera.AddComponent<Camera>();
            BBPlayerChoiceController choice = Obj("PlayerChoiceController").AddComponent<BBPlayerChoiceController>();
            choice.cameraPos = Enumerable.Range(0, 3).Select(i => Obj("CameraPos" + i, null, new Vector3(i * 4, 2, -6)).transform).ToArray();
            foreach (string n in Characters)
                Button("CanvasGetPlayer_" + n, null, choice.gameObject, "gotPlayerChoice");
            Button("ButtonChangeView", null, choice.gameObject, "gotChangeView");
            Button("ButtonMainMenu", null, choice.gameObject, "gotMainMenuButt");
        }

        static void BuildTable()
        {
            GameObject camera = Obj("Main Camera", null, new Vector3(0, 40, 2), "MainCamera");
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            camera.AddComponent<Camera>().fieldOfView = 30;
            camera.AddComponent<CameraDragMove>();

            GameObject c = Obj("CrapsController");
            c.AddComponent<AudioSource>();
            NewBBCrapsControllerMultiplayer craps = c.AddComponent<NewBBCrapsControllerMultiplayer>();
            BBCrapsSinglePlayerControllerInScene inScene = c.AddComponent<BBCrapsSinglePlayerControllerInScene>();
            craps._BBCrapsSinglePlayerControllerInScene = inScene;
            craps._BBInSceneMoneyControlMultiplayer = c.AddComponent<BBInSceneMoneyControlMultiplayer>();
            c.AddComponent<BBRollResultControllerComeOutRoll>();
            c.AddComponent<BBRollResultControllerComePoint>();
            c.AddComponent<BBCommonResultFunctions>();
            c.AddComponent<BBCommonCalcolateBetPos>();
            c.AddComponent<BBPostScore>();
            inScene._BBCrapsControllerMultiplayer = craps;
            foreach (string n in new[] { "clipCleanTable", "clipPutChip", "clipTap", "clipChipHandle", "clipDieShuffle" })
                Set(craps, n, Clip(n));

            // The table: bet spots with their chip places for seat 1, the come boxes and the indicator places.
            GameObject plane = Box("DiceRollerPlane", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 40), "diceRollerPlane");
            Transform table = Obj("Table").transform;
            var comeOut = new List<GameObject>();
            var point = new List<GameObject>();
            string[] lineBets = { "_PASS_", "_DONTPASS_", "_COME_", "_DONTCOME_", "PLUS_P_ASS_", "PLUS_DONT_PASS" };
            string[] spots = lineBets.Concat(Points.Select(p => "PLUS_COMEODDS_" + p)).Concat(Points.Select(p => "PLUS_DONTCOMEODDS_" + p)).Concat(CommonBets).ToArray();
            for (int i = 0; i < spots.Length; i++)
            {
                var pos = new Vector3(-10 + (i % 7) * 3.2f, 0.05f, 1 + (i / 7) * 1.6f);
                GameObject spot = Box(spots[i], table, pos, new Vector3(2.4f, 0.1f, 1.2f), "betObject");
                Obj(spots[i] + "#1", table, pos + new Vector3(0, 0.1f, 0), "placeChip");
                if (spots[i] == "_PASS_" || spots[i] == "_DONTPASS_") comeOut.Add(spot);
                else if (i < 18) point.Add(spot);
                else { comeOut.Add(spot); point.Add(spot); }
            }
            craps.canBetOnComeOutRoll = comeOut.ToArray();
            craps.canBetOnComePoint = point.ToArray();
            craps.canBetOnComeOdds = point.Where(s => s.name.StartsWith("PLUS_COMEODDS_")).ToArray();
            craps.canBetOnDontComeOdds = point.Where(s => s.name.StartsWith("PLUS_DONTCOMEODDS_")).ToArray();
            for (int i = 0; i < Points.Length; i++)
            {
                Obj("CASINO_COME_POS_" + Points[i] + "#1", table, new Vector3(-10 + i * 1.2f, 0.2f, 12));
                Obj("CASINO_DONTCOME_POS_" + Points[i] + "#1", table, new Vector3(2 + i * 1.2f, 0.2f, 12));
            }
            GameObject home = Obj("CASINOPOS_MATCH_INDICATOR", table, new Vector3(-12, 0.3f, 10));
            craps.CasinoIndicatorPositionsPointsList = new[] { home }.Concat(Points.Select(p => Obj("CASINOPOS_INDICATOR_" + p, table, new Vector3(-8 + p, 0.3f, 10)))).ToArray();
            Box("_indicator_ON_OFF", table, home.transform.localPosition, new Vector3(0.6f, 0.1f, 0.6f));
            Obj("CASINOPOS_CHIPS_CONTAINER", table, new Vector3(12, 0.2f, 10));
            craps.playerPayPositions = Enumerable.Range(0, 6).Select(i => Obj("PlayerPayPosition_" + i, table, new Vector3(-12 + i * 4, 0.2f, -12)).transform).ToArray();
            craps.rollerPositions = new[] { Obj("RollerPosition_0", table).transform, Obj("RollerPosition_1", table, new Vector3(0, 0, -10)).transform };
            inScene.spawnPointList = new[] { Obj("SpawnPoint_0", table, new Vector3(-6, 0, -14)).transform, Obj("SpawnPoint_1", table, new Vector3(-4, 0, -14)).transform };
            for (int i = 0; i < Characters.Length; i++)
                Set(inScene, "playerPrefab_" + new[] { "SOPHIA", "CLAIRE", "CARL", "JUSTIN", "MIA", "MIABUSINESS", "LIFEFEMALE", "LIFEMALE", "GRANNY", "BOSS" }[i], characters[Characters[i]]);

            // The dice, thrown from the first spawn point toward the second, and where they wait between rolls.
            Obj("diceSpawnPoint1", null, new Vector3(0, 0.5f, -9));
            Obj("diceSpawnPoint2", null, new Vector3(0, 0.5f, -7));
            for (int id = 1; id <= 2; id++)
            {
                var rest = new Vector3(id == 1 ? -1 : 1, 0.5f, -9);
                Obj("_indicator_DICE_AFTER_ROLL_" + id, null, rest);
                GameObject die = Obj("Dice" + id, null, rest, "dice");
                die.AddComponent<BoxCollider>();
                Rigidbody body = die.AddComponent<Rigidbody>();
                body.isKinematic = true;
                body.useGravity = false;
                die.AddComponent<AudioSource>().clip = Clip("diceHit", 0.5f);
                die.AddComponent<BBDiceSound>();
                BBNewDiceSP sp = die.AddComponent<BBNewDiceSP>();
                sp.diceId = id;
                sp._NewBBCrapsControllerMultiplayer = craps;
                Obj("DiceTop", die.transform, tag: "diceRollerPlane").AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.9f);
                // Each trigger sits on the face opposite the number it reports, so the one touching the table names the top face.
                var faces = new Dictionary<string, Vector3> { { "1", new Vector3(0, 0, -0.5f) }, { "6", new Vector3(0, 0, 0.5f) }, { "5", new Vector3(0, -0.5f, 0) },
                    { "2", new Vector3(0, 0.5f, 0) }, { "4", new Vector3(-0.5f, 0, 0) }, { "3", new Vector3(0.5f, 0, 0) } };
                foreach (var face in faces)
                {
                    GameObject f = Obj(face.Key, die.transform, face.Value);
                    BoxCollider trigger = f.AddComponent<BoxCollider>();
                    trigger.isTrigger = true;
                    trigger.size = new Vector3(0.3f, 0.3f, 0.3f);
                    BBDiceFaceTrigger t = f.AddComponent<BBDiceFaceTrigger>();
                    t._BBNewDiceSP = sp;
                    t.isSinglePlayerDice = true;
                }
            }

            // The UI.
            GameObject canvas = Obj("CrapsCanvas", c.transform);
            craps.crapsCanvas = canvas;
            craps.rectToDrag = canvas.AddComponent<RectTransform>();
            Transform ui = canvas.transform;
            foreach (string t in new[] { "TextAbsoluteMaxMoneyWonOnTable", "TextRouletteMessage", "TextCurrentMoneyBeted", "TextMyCash", "TextMyCashOnTable",
                "TextMyCashOnTableView", "TextMoneyOnTableView", "TextCrapsGamePhase", "TextShooternameOnTable", "TextLoseThisRoll", "TextWonThisRoll",
                "TextResultThisRoll", "WorldBestTextValue", "WorldBestTextNick" })
                Label(t, ui);
            Obj("WorldBestImageCountry", ui).AddComponent<RawImage>();
            craps.ButtonLaunchDice = craps.completeRollButton = Button("ButtonLaunchDice", ui, c, "gotButtonClick").gameObject;
            Button("Button_EXIT", ui, c, "gotButtonClick");
            Button("ButtonZoom", ui, camera, "gotZoomButton");
            Button("ButtonHello", ui, null, null).onClick.AddListener(() => Character()?.SendMessage("gotHelloButton"));
            Button("ButtonDance", ui, null, null).onClick.AddListener(() => Character()?.SendMessage("gotDance"));

            craps.fakeNumberContainer = Obj("FakeNumberContainer", ui);
            Obj("ToggleWantFakeNumber", craps.fakeNumberContainer.transform).AddComponent<Toggle>();
            Dropdown("Dropdown_1", craps.fakeNumberContainer.transform);
            Dropdown("Dropdown_2", craps.fakeNumberContainer.transform);

            GameObject container = Obj("CrapsUIContainer", ui);
            BBDrawContainerControl draw = container.AddComponent<BBDrawContainerControl>();
            draw.spriteWindowed = new Sprite { name = "Windowed" };
            draw.spriteHidden = new Sprite { name = "FullScreen" };
            draw.imageHideContainer = Button("ButtonHideShow", container.transform, container, "gotHideShowContailnerButton").GetComponent<Image>();
            draw.imageHideContainer.sprite = draw.spriteWindowed;
            draw.container = Obj("CrapsUIPanel", container.transform);
            Button("ButtonBet_100", draw.container.transform, c, "gotBetSelection");
            Button("ButtonBet_200", draw.container.transform, c, "gotBetSelection");

            craps.WindowMatchResult = Obj("WindowMatchResult", ui, active: false);
            Label("TextMatchLost", craps.WindowMatchResult.transform, "Match lost");
            Button("Button_EXITOnGameOver", craps.WindowMatchResult.transform, c, "gotButtonClick");
        }

        static GameObject Character()
        {
            return Object.FindObjectOfType<BBSinglePlayerCharacterController>()?.gameObject;
        }
    }
}
