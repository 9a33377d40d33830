// Ad service stand-in (not the Vungle SDK): every requested placement becomes playable, and playing it shows a blank
// ad that is reported as completely viewed.
using System;

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    public static event Action<string, bool> adPlayableEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string appId, string[] placements) { }

    public static void loadAd(string placementId) { adPlayableEvent?.Invoke(placementId, true); }

    public static void playAd(string placementId)
    {
        Console.WriteLine("[Vungle] blank ad " + placementId);
        onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = true });
    }

    public static void onPause() { }
    public static void onResume() { }
}
