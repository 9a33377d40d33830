/*
 * Holds a deep-link save key and a static DEEP_LINK that defaults to "none". Track does nothing
 * and OnHideUnity only logs an error.
 */
using UnityEngine;

namespace Global
{
    public class FacebookController : MonoBehaviour
    {
        public const string save_deep_link = "DEEP_LINK";

        public static string DEEP_LINK = "none";

        public static void Track(string name, string parament)
        {
        }

        void OnHideUnity(bool isGameShown)
        {
            Debug.LogError("OnHideUnity");
        }

    }
}
