/*
 * Drives UTimer by calling its Update once per frame.
 */
using UnityEngine;

namespace Global
{
    public class GlobalFramework : MonoBehaviour
    {
        private void Start()
        {
        }

        void Update()
        {
            UTimer.Update();
        }
    }
}
