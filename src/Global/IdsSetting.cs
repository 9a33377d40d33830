/*
 * Project-wide settings asset holding the ads and server pattern text assets, the AppsFlyer and
 * OneSignal keys and the in-app store item list, plus string constants for feature and save names.
 * Instance loads the asset named IdsSetting from Resources on first use and caches it, and the
 * string keys are trimmed when read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Global
{
    public class IdsSetting : ScriptableObject
    {

        const string APSettingsAssetName = "IdsSetting";
        const string cbSettingsPath = "Resources";
        const string cbSettingsAssetExtension = ".asset";
        /// <summary>
        /// Cached by Instance and null until first access.
        /// </summary>
        private static IdsSetting instance;

        public const string DEV_1 = "DEV_1";
        public const string DEV_2 = "DEV_2";
        public const string DEV_3 = "DEV_3";

        /// <summary>
        /// pattern for ads
        /// </summary>
        [SerializeField]
        TextAsset _patternAds = null;

        /// <summary>
        /// pattern for connect server
        /// </summary>
        [SerializeField]
        TextAsset _patternServer = null;

        /// <summary>
        /// key for appsflyer
        /// </summary>
        [SerializeField]
        string _appsFlyer = string.Empty;

        public string AppsFlyerID
        {
            // Trim removes surrounding whitespace from the serialized key.
            get { return _appsFlyer.Trim(); }
        }

        public const string APPS_FLYER_ENABLE = "APPS_FLYER_ENABLE";

        public const string FB_ENABLE = "FB_ENABLE";

        /// <summary>
        /// key for onesignal
        /// </summary>
        [SerializeField]
        string _oneSingalKey = string.Empty;

        public string OneSignalKey
        {
            get { return _oneSingalKey.Trim(); }
        }

        public const string ONE_SIGNAL_ENABLE = "ONE_SIGNAL_ENABLE";

        public const string ADS_MEDIATOR_ENABLE = "ADS_MEDIATOR_ENABLE";

        /// <summary>
        /// key for onesignal project id
        /// </summary>
        [SerializeField]
        string _oneSignalProject = string.Empty;

        public string OneSignalProject
        {
            get { return _oneSignalProject.Trim(); }
        }

        public const string INAPP_ENABLE = "INAPP_ENABLE";

        /// <summary>
        /// unity store items
        /// </summary>
        [SerializeField]
        List<UnityStoreItem> _inAppList = new List<UnityStoreItem>();

        public const string DEV_SAVE_1 = "DEV_SAVE_1";
        public const string DEV_SAVE_2 = "DEV_SAVE_2";
        public const string DEV_SAVE_3 = "DEV_SAVE_3";


        /// <summary>
        /// read key from data
        /// </summary>
        public static IdsSetting Instance
        {
            get
            {
                if (instance == null)
                {
                    // Resources.Load finds the asset by name without an extension, so it must live
                    // in a Resources folder.
                    instance = Resources.Load(APSettingsAssetName) as IdsSetting;
                    if (instance == null)
                    {
                        // Without the asset, an in-memory instance with default fields is created
                        // and cached, so its text assets are null and its keys are empty.
                        instance = ScriptableObject.CreateInstance<IdsSetting>();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// get pattern ads 
        /// </summary>
        public TextAsset PatternAds
        {
            // Null when the asset is missing or the field is unset.
            get { return _patternAds; }
        }

        /// <summary>
        /// pattern for connect server
        /// </summary>
        public TextAsset PatternServer
        {
            get { return _patternServer; }
        }

        /// <summary>
        /// Returns the serialized list itself, so changes made by callers alter these settings for
        /// the session.
        /// </summary>
        public List<UnityStoreItem> InAppList
        {
            get { return _inAppList; }
        }

        static void DirtyEditor()
        {
        }
    }
}
