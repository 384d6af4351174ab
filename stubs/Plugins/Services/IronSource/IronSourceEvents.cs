// Stand-in for the IronSource ads SDK's event hub (an ad service these machines lack): the
// rewarded-video events, raised by IronSource.showRewardedVideo.
using System;

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    /// <summary>
    /// This stub never raises this event or the availability event below, unlike the SDK.
    /// </summary>
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

    internal static void RaiseRewardedVideoShown(IronSourcePlacement placement)
    {
        Raise(onRewardedVideoAdOpenedEvent);
        Raise(onRewardedVideoAdStartedEvent);
        Raise(onRewardedVideoAdEndedEvent);
        if (onRewardedVideoAdRewardedEvent != null)
        {
            onRewardedVideoAdRewardedEvent(placement);
        }
        Raise(onRewardedVideoAdClosedEvent);
    }

    private static void Raise(Action handler)
    {
        if (handler != null)
        {
            handler();
        }
    }
}
