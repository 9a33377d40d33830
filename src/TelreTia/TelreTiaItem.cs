/*
 * Parses a JSON text into a new TelreTiaItem by reading seven fixed keys and copying each value
 * into the matching public field.
 */
using UnityEngine;

namespace TelreTia
{
    public class TelreTiaItem
    {
        public float size;
        public string pivot;
        public float duration;
        public string path;
        public int prize;
        public string ios_link;
        public string android_link;

        public static TelreTiaItem GetItemByJson(string data)
        {
            JSONObject jsonData = JSONObject.Create(data);
            TelreTiaItem item = new TelreTiaItem();
            item.size = jsonData["size"].f;
            item.pivot = jsonData["pivot"].str;
            item.duration = jsonData["duration"].f;
            item.path = jsonData["path"].str;
            // The JSON number is read as a float, and the cast drops any fraction toward zero, so
            // 2.9 becomes 2.
            item.prize = (int)jsonData["prize"].f;
            item.ios_link = jsonData["ios_link"].str;
            item.android_link = jsonData["android_link"].str;
            return item;
        }
    }
}
