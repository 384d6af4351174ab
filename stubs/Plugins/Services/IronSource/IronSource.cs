// Stand-in for the IronSource ads SDK (an ad service these machines lack). A rewarded video is
// always available and never capped; showing one plays it at once and raises, in order, the
// opened, started, ended, rewarded and closed events.
public class IronSource
{
    private static IronSource _agent;

    public static IronSource Agent
    {
        get
        {
            if (_agent == null)
            {
                _agent = new IronSource();
            }

            return _agent;
        }
    }

    public bool isRewardedVideoAvailable()
    {
        return true;
    }

    public bool isRewardedVideoPlacementCapped(string placementName)
    {
        return false;
    }

    public void showRewardedVideo(string placementName)
    {
        IronSourceEvents.RaiseRewardedVideoShown(new IronSourcePlacement(placementName, "Reward", 1));
    }
}
