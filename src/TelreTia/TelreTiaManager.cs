using Global;
using UnityEngine;

namespace TelreTia
{
    public enum AdsEvents
    {
        save
    }

    /// <summary>
    /// Applies the config the server sends once per run.
    /// </summary>
    public class TelreTiaManager
    {
        public bool IsInit { get; private set; }

        /// <summary>
        /// Keeps the config under AdsEvents.save and shows the promo item it carries in the scene's
        /// popup until the item's duration has passed.
        /// </summary>
        public void Initialization(JSONObject config, UserData userData, string pattern)
        {
            IsInit = true;
            SaveFactory.GetFactory().SaveS(AdsEvents.save.ToString(), config.ToString());

            TelreTiaPopup popup = Object.FindObjectOfType<TelreTiaPopup>(true);
            if (!config.HasField("item") || popup == null)
                return;

            TelreTiaItem item = TelreTiaItem.GetItemByJson(config["item"].ToString());
            popup.gameObject.SetActive(true);
            popup.Show(item);
            UTimer.Add(item.duration, () => popup.gameObject.SetActive(false));
        }
    }
}
