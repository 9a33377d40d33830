using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows or hides the table's UI panel; the button image reads "Windowed" while the panel is shown.
/// </summary>
public class BBDrawContainerControl : MonoBehaviour {

	public Image imageHideContainer;
	public GameObject container;
	public Sprite spriteWindowed;
	public Sprite spriteHidden;

	void gotHideShowContailnerButton(GameObject _go) {
		container.SetActive(!container.activeSelf);
		imageHideContainer.sprite = container.activeSelf ? spriteWindowed : spriteHidden;
	}
}
