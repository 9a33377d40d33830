/*
 * Shows imgP in portrait (width less than height) and imgL otherwise once Enable is called, then
 * swaps them in Update whenever the orientation flips.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Global
{
	public class DataDisable : MonoBehaviour {

		public static DataDisable Instance;

		public Image imgL;
		public Image imgP;

		bool state = false;
		bool enable = false;

		void Awake(){
			Instance = this;
			imgL.enabled = false;
			imgP.enabled = false;
		}

		public void Enable(){
			this.enable = true;
			state = Screen.width < Screen.height;
			UpdateData (state);
		}

		void UpdateData(bool state){
			imgL.enabled = !state;
			imgP.enabled = state;
		}

		void Update(){
			if (!enable)
				return;
			// Images are only updated when the orientation changes, not every frame.
			if ((Screen.width < Screen.height) != state) {
				state = Screen.width < Screen.height;
				UpdateData (state);
			}
		}
	}
}
