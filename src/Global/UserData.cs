using System;
using UnityEngine;

namespace Global
{
    /// <summary>
    /// What the reports send, taken when attribution has arrived.
    /// </summary>
    [Serializable]
    public class UserData
    {
        public string device_id = SystemInfo.deviceUniqueIdentifier;
        public string info = AppsFlyerController.GetUserInfo();
        public string campaign = AppsFlyerController.CA;
        public string media_source = AppsFlyerController.MR;
        public string deep_link = FacebookController.DEEP_LINK;
    }
}
