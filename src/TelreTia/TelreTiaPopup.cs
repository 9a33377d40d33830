/*
 * Shows a popup for one item, sized as a percentage of the screen, with a background chosen by
 * orientation. Show stores the item, wires both buttons and draws once. Update redraws when
 * orientation flips. The show button opens a market link built from the item's android_link, then
 * unhooks both listeners.
 */
using UnityEngine;
using UnityEngine.UI;

using HTTPHelper;

namespace TelreTia {
public class TelreTiaPopup : MonoBehaviour
    {
		[SerializeField]
		private Sprite[] backgrounds;
		[SerializeField]
		private RectTransform mainRect;
		[SerializeField]
        private Image back;
		[SerializeField]
		private Button btnShow;
		[SerializeField]
		private Button btnClose;

		private TelreTiaItem _item;
		private bool isPort;

		public void Show(TelreTiaItem item)
		{
			_item = item;
			btnClose.onClick.AddListener(Close);
			btnShow.onClick.AddListener(OpenLink);
			isPort = Screen.width < Screen.height;
			UpdateView();
		}

		void Close()
		{
			btnClose.onClick.RemoveListener(Close);
			btnShow.onClick.RemoveListener(OpenLink);
		}

		/// <summary>
		/// The same percentage scales each axis separately, e.g. 50 on a 1080x1920 screen gives
		/// 540x960.
		/// </summary>
		Vector2 GetRectFromProcent(float procent)
		{
			float x = Screen.width * (procent/100);
			float y =  Screen.height * (procent/100);
			Vector2 r = new Vector2(x,y);
			return r;
		}

		void OpenLink()
		{
			Application.OpenURL("market://details?id="+_item.android_link);
			Close();
		}

		void UpdateView()
		{
			// Index 0 is portrait and 1 is landscape, so backgrounds needs at least two sprites.
			back.sprite = backgrounds[isPort ? 0 : 1];
			mainRect.sizeDelta = GetRectFromProcent(_item.size);
		}


        // Update is called once per frame
        void Update()
		{
			if((Screen.width < Screen.height) != isPort)
			{
				isPort = (Screen.width < Screen.height);
				UpdateView();
			}
		}
    }
}
