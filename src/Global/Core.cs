/*
 * Persistent singleton that waits for three load stages, then reports install and session data
 * over the socket, and opens scene 1 once the ads config arrives. Awake registers FinishInit for
 * INIT_SOCKET and LoadConfig for LOAD_CONFIG. Each INIT_SOCKET payload names a stage in loadStage,
 * and "init_ref" also creates the UserData object. When every stage is true, SendData runs once,
 * guarded by _initData. InitTelreTia must have created the socket connection and user before
 * SendData or LoadConfig run.
 */
using TalroDor.Ads;
using TelreTia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Global
{
    [RequireComponent(typeof(InternetChecker))]
    [RequireComponent(typeof(SocketIO.SocketIOComponent))]
    [RequireComponent(typeof(GlobalCoroutine))]
    [RequireComponent(typeof(GlobalFramework)), RequireComponent(typeof(AppsFlyerController))]
    [RequireComponent(typeof(UnityStore))]
    public class Core : MonoBehaviour
    {

        private UserData _userData = null;
        public SocketConnect _socketConnect;
        private User _user;
        public static Core Instance;
        private bool _initData = false;

        //meta data
        public Dictionary<string, bool> loadStage = new Dictionary<string, bool>()
        {
            {"init_socket", false },
            {"init_ref", false },
            {"init_ads", false }
        };

        public TelreTiaManager _adsManager = new TelreTiaManager();
        /// <summary>
        /// Set to false in Start when the adsDisable key is saved, so DisableAds lasts across
        /// launches.
        /// </summary>
        public static bool isAdsEnable = true; // Chọn hiển thị ads
        public User User
        {
            get { return _user; }
        }

        private void Awake()
        {
            SaveFactory.Init();

            Instance = this;
            DontDestroyOnLoad(this);

            // Listeners are added in Awake so they exist before other components' Start methods
            // run.
            GlobalObserver.AddListener(SlotEvents.INIT_SOCKET, FinishInit);
            GlobalObserver.AddListener(SlotEvents.LOAD_CONFIG, LoadConfig);
        }

        private void Start()
        {
            if (SaveFactory.GetFactory().HasKey("adsDisable"))
            {
                isAdsEnable = false;
            }
        }


        /// <summary>
        /// Chọn hiển thị ads
        /// </summary>
        public void DisableAds()
        {
            isAdsEnable = false;
            SaveFactory.GetFactory().SaveS("adsDisable", "disable");
        }

        public void InitTelreTia()
        {
            _socketConnect = new SocketConnect(IdsSetting.Instance.PatternServer.text);
            _user = new User(new Storage());
        }

        private void OnApplicationQuit()
        {
            if (_socketConnect != null)
            {
                _socketConnect.CloseConnect();
            }
        }

        private void FinishInit(object data)
        {

            // The payload is cast to string, so a non-string payload throws. Names not in
            // loadStage are ignored but still trigger the check.
            string raw = (string)data;
            if (raw == "init_ref")
            {

                if (_userData == null)
                {
                    _userData = new UserData();
                }
            }

            if (loadStage.ContainsKey(raw))
            {
                loadStage[raw] = true;
            }

            if (CheckState())
            {
                if (!_initData)
                {
                    _initData = true;
                    StartCoroutine(SendData());
                }

            }
        }

        /// <summary>
        /// True only when every stage is flagged, and all three start false.
        /// </summary>
        private bool CheckState()
        {
            foreach (var item in loadStage)
            {
                if (item.Value == false)
                {
                    return false;
                }
            }
            return true;
        }

        IEnumerator SendData()
        {

            yield return null;


            float stopRequest = GetStopFromBuild();

            //send install data
            if (!SaveFactory.GetFactory().HasKey("dtsInstall"))
            {
                // The install event goes out only once per device, because the dtsInstall key is
                // saved right after sending and checked on later launches.
                _socketConnect.SendInstall(_userData);
                SaveFactory.GetFactory().SaveF("dtsInstall", 1f);
            }

            // EnterGame and tracking data follow after the 0.1 second delay from GetStopFromBuild.
            yield return new WaitForSeconds(stopRequest);
            _socketConnect.SendEnterGame(_userData);

            //send tracking data
            _socketConnect.SendData(_userData);

        }

        float GetStopFromBuild()
        {
            return 0.1f;
        }

        void OnApplicationPause(bool pauseStatus)
        {
        }
        private void LoadConfig(object data)
        {
            if (!_adsManager.IsInit)
            {
                // as yields null for a payload that is not a JSONObject, and the IsInit check
                // skips this block once the ads manager reports it is initialized.
                JSONObject raw = data as JSONObject;
                _adsManager.Initialization(raw, _userData, IdsSetting.Instance.PatternAds.text);
                if (!isAdsEnable)
                {
                    CompleteEnterGame(true);
                    return;
                }

                // With ads enabled, CompleteEnterGame is handed to the rewarded video and the
                // socket is closed right after the show request. With ads disabled, the scene
                // loads at once and the socket stays open.
                Singleton<AdsManager>.instance.ShowRewardedVideo(CompleteEnterGame);
                _socketConnect.CloseConnect();

            }
        }

        
        /// <summary>
        /// The state argument is ignored, and build index 1 loads either way.
        /// </summary>
        private void CompleteEnterGame(bool state)
        {
            SceneManager.LoadScene(1);
        }
 }
}
