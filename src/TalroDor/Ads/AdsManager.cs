using System.Linq;
using Global;

namespace TalroDor.Ads
{
	/// <summary>
	/// Serves rewarded videos from the ad controllers on its object.
	/// </summary>
	public class AdsManager : Singleton<AdsManager>
	{
		private IRewardedVideo[] videos = new IRewardedVideo[0];

		private void Start()
		{
			videos = GetComponents<IRewardedVideo>();
			foreach (IRewardedVideo video in videos)
			{
				video.Init();
				video.CacheRewardedVideo();
			}
			GlobalObserver.Invoke(SlotEvents.INIT_SOCKET, "init_ads");
		}

		/// <summary>
		/// Shows the first ready video, priority ones first, and caches the next; with none ready
		/// the callback gets false.
		/// </summary>
		public void ShowRewardedVideo(System.Action<bool> callback)
		{
			foreach (IRewardedVideo video in videos.OrderByDescending(v => v.IsPriority()))
			{
				if (video.IsReadyRewardedVideo())
				{
					video.ShowRewardedVideo(callback);
					video.CacheRewardedVideo();
					return;
				}
			}
			callback(false);
		}
	}
}
