// Stand-in for the IronSource ads SDK's reward placement and error types (an ad service these
// machines lack).
public class IronSourcePlacement
{
    private readonly string _placementName;
    private readonly string _rewardName;
    private readonly int _rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        _placementName = placementName;
        _rewardName = rewardName;
        _rewardAmount = rewardAmount;
    }

    public string getPlacementName()
    {
        return _placementName;
    }

    public string getRewardName()
    {
        return _rewardName;
    }

    public int getRewardAmount()
    {
        return _rewardAmount;
    }
}

public class IronSourceError
{
    private readonly int _code;
    private readonly string _description;

    public IronSourceError(int code, string description)
    {
        _code = code;
        _description = description;
    }

    public int getCode()
    {
        return _code;
    }

    public string getDescription()
    {
        return _description;
    }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedVideo";
}
