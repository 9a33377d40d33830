/*
 * Starts the AppsFlyer plugin, receives its conversion-data callback and turns the payload into a
 * compact user-info string. Start initializes the plugin with this object's name and then requests
 * conversion data. didReceiveConversionData parses the JSON, fills the static data table through
 * ParseData, records campaign and media source in CA and MR, sends an "info" event, and raises
 * INIT_SOCKET with "init_ref" for Core. GetUserInfo later reads the same static tables, so it
 * reflects the latest payload, and before any payload arrives it returns only prefixes and "0"
 * placeholders.
 */
using UnityEngine;

using System.Collections.Generic;


namespace Global
{
    public class AppsFlyerController : MonoBehaviour
    {
        private bool tokenSent;
        public static string CA = "none";
        public static string MR = "none";

        /// <summary>
        /// Values copied from the latest payload, keyed by field name; cleared and refilled on each
        /// callback and read by GetUserInfo.
        /// </summary>
        private static Dictionary<string, string> data = new Dictionary<string, string>();

        //merge union 
        private static Dictionary<string, string[]> mergeData = new Dictionary<string, string[]>()
            {
                //uts_siteid
                {"uts_", new string[]{"media_source" } },

                //utm_site_id
                { "utm_", new string[]{"af_sub1" } },

                //ucmp_cmp_id
                { "ucmp_", new string[]{"campaign" } },

                //ucnt_cnt_id
                { "ucnt_", new string[]{"af_adset", "adset" , "af_channel", "adset_id"} },

                //lid_lid_id
                { "lid_", new string[]{"af_siteid" } },

                //ofid_ofid_id
                { "ofid_", new string[]{"af_sub_siteid" } },

                //key_key
                { "key_", new string[]{"af_sub2" } },

                //aid_adid
                { "aid_", new string[]{"adgroup", "af_ad" } }
            };

        /// <summary>
        /// Labels written before a field's value in GetUserInfo, so adset is written as
        /// "aid|value".
        /// </summary>
        private static Dictionary<string, string> additionalId = new Dictionary<string, string>()
        {
            { "adset" , "aid" },
            { "af_channel", "source"},
            {"adset_id", "as.id" }
        };

        /// <summary>
        /// For prefixes listed here, only the first field is written when it is present; if it is
        /// absent, the remaining fields follow the normal rules.
        /// </summary>
        private static Dictionary<string, bool> multiData = new Dictionary<string, bool>()
        {
            {"aid_", true },
            {"ucnt_", true }

        };



        private void Start()
        {
            Application.runInBackground = true;

            //keep the tracker in between scenes
            DontDestroyOnLoad(this);

            AppsFlyer.setIsDebug(true);
            // init runs before getConversionData, and the object name passed here is where the
            // plugin's callbacks are addressed.
            AppsFlyer.init(IdsSetting.Instance.AppsFlyerID, gameObject.name);

            AppsFlyer.getConversionData();
        }


        public void didReceiveConversionData(string conversionData)
        {
            print("AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData);
            JSONObject raw = JSONObject.Create(conversionData);
            ParseData(raw);

            // CA and MR keep their previous values, "none" at first, when the payload lacks these
            // fields.
            if (raw.HasField("campaign"))
            {
                CA = raw["campaign"].str;
            }
            if (raw.HasField("media_source"))
            {
                MR = raw["media_source"].str;
            }
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("status", CA);
            param.Add("media_source", MR);

            AppsFlyer.trackRichEvent("info", param);

            GlobalObserver.Invoke(SlotEvents.INIT_SOCKET, "init_ref");

        }

        private void ParseData(JSONObject json)
        {
            data.Clear();
            foreach (var item in mergeData)
            {
                foreach (var subItem in item.Value)
                {
                    if (json.HasField(subItem))
                    {
                        // Add would throw on a repeated key, which the Clear above prevents across
                        // calls.
                        data.Add(subItem, json[subItem].str);
                    }
                }

            }
        }

        /// <summary>
        /// Each prefix is followed by its fields joined with "|", with labels from additionalId
        /// inserted and "0" for missing fields, and groups are joined with "_". For example, if
        /// only adset is present, ucnt_ yields "ucnt_aid|v|0|0": af_adset is absent, so the
        /// first-field rule is dropped and the remaining three fields are handled one by one.
        /// </summary>
        public static string GetUserInfo()
        {
            string inf = string.Empty;
            bool isMulti;
            foreach (var item in mergeData)
            {
                inf += item.Key;
                isMulti = multiData.ContainsKey(item.Key);
                foreach (var subItem in item.Value)
                {
                    bool hasKey = data.ContainsKey(subItem);
                    if (hasKey)
                    {
                        if (isMulti)
                        {
                            string label = additionalId.ContainsKey(subItem) ? additionalId[subItem] + "|" : string.Empty;
                            inf += label + data[subItem] + "|";
                            break;
                        }
                    }
                    if (isMulti)
                    {
                        isMulti = false;
                        continue;
                    }
                    if (hasKey)
                    {
                        string label = additionalId.ContainsKey(subItem) ? additionalId[subItem] + "|" : string.Empty;
                        inf += label + data[subItem] + "|";
                        continue;
                    }
                    inf += "0|";

                }
                // Trimming removes this group's trailing separator before "_" is added, and the
                // final Trim drops the last "_".
                inf = inf.Trim(new char[] { '|' });
                inf += "_";
            }

            return inf.Trim(new char[] { '_' });
        }

        public void didReceiveConversionDataWithError(string error)
        {
            print("AppsFlyerTrackerCallbacks:: got conversion data error = " + error);
        }

        public void onAppOpenAttribution(string validateResult)
        {
            print("AppsFlyerTrackerCallbacks:: got onAppOpenAttribution  = " + validateResult);
        }

        public void onAppOpenAttributionFailure(string error)
        {
            print("AppsFlyerTrackerCallbacks:: got onAppOpenAttributionFailure error = " + error);
        }

    }
}
