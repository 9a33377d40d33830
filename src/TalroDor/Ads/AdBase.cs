using UnityEngine;

namespace TalroDor.Ads
{
	[System.Serializable]
	public class AdIds
	{
		public string gameVungleID;
		public string placementVungleID;
	}

	/// <summary>
	/// An ad network's controller, with the ids set in the scene.
	/// </summary>
	public class AdBase : MonoBehaviour
	{
		public AdIds adIds;
	}
}
