namespace TalroDor.Ads
{
	public interface IRewardedVideo
	{
		void Init();
		string Name();
		bool IsReadyRewardedVideo();
		bool IsPriority();
		void CacheRewardedVideo();
		void ShowRewardedVideo(System.Action<bool> success);
	}
}
