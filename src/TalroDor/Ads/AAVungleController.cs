/*
 * Wraps the Vungle SDK as a rewarded-video source: Init starts it for one placement, the playable
 * event sets readiness, and the finish event passes completion to the callback from
 * ShowRewardedVideo.
 */
using UnityEngine;

namespace TalroDor.Ads
{
	public class AAVungleController : AdBase, IRewardedVideo
	{
		private bool isReady;
		private System.Action<bool> finishAction;

		private void OnApplicationPause(bool pauseStatus) {
			if (pauseStatus) Vungle.onPause();
			else Vungle.onResume();
		}

		public void Init()
		{
			Vungle.init (adIds.gameVungleID, new string[] { adIds.placementVungleID });
			Vungle.adPlayableEvent += delegate( string place, bool adPlayable ) {
				// Only events for the configured placement change readiness.
				if (place == adIds.placementVungleID) isReady = adPlayable;
			};
			Vungle.onAdFinishedEvent += delegate(string place, AdFinishedEventArgs args ) {
				// Invokes whichever callback the latest ShowRewardedVideo stored.
				finishAction( args.IsCompletedView );
			};
		}
		
		public string Name() {
			return "Vungle";
		}

		public bool IsReadyRewardedVideo(){
			return isReady;
		}

		public bool IsPriority(){
			return false;
		}

		public void CacheRewardedVideo(){
			Vungle.loadAd(adIds.placementVungleID);
		}

		public void ShowRewardedVideo(System.Action<bool> success){
			finishAction = success;
			Vungle.playAd( adIds.placementVungleID);
		}
	}
}
