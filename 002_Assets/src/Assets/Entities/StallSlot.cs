/*
 * One slot in a stall order line: the Toll requirement to deliver, a Reward list, the helper, and
 * flags for help requested, loaded and thank letter sent, all copied from a proto.
 * GetRewardsForFriendHelper values the toll for whoever helps load it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities {
  public class StallSlot {
    public StallSlot(StallSlot_Proto proto) {
      Id = proto.Id;
      Helper = proto.Helper;
      HelpRequested = proto.HelpRequested;
      IsLoaded = proto.IsLoaded;
      ThankLetterSended = proto.ThankLetterSended;
      Toll = new Requirement(proto.Toll);
      Reward = new List<Requirement>();
      if (proto.Reward != null) {
        foreach (var requirement in proto.Reward) {
          Reward.Add(new Requirement(requirement));
        }
      }
    }

    public long Id { get; private set; }
    public string Helper { get; private set; }
    public bool HelpRequested { get; set; }
    public bool IsLoaded { get; set; }
    public bool ThankLetterSended { get; set; }
    public Requirement Toll { get; private set; }
    public List<Requirement> Reward { get; private set; }

    /// <summary>
    /// Converts the toll into coins and merchant score with ResourceType.ConvertTo. The rate is
    /// half of the stall's PercentsFromBaseWorth, taken as a fraction. For example, 40 gives 40 ×
    /// 0.01 × 0.5 = 0.2. Returns null, after logging, when the toll has no resource type.
    /// </summary>
    public List<Requirement> GetRewardsForFriendHelper() {
      List<Requirement> result = null;

      var resType = Toll.ResourceType;
      if (resType != null) {
        var resTypes = Toolbox.Instance.AdminData.ResourceTypes;
        var stallType = Toolbox.Instance.AdminData.StallType;
        double percentsFromBaseWorth = stallType.PercentsFromBaseWorth * 0.01 * 0.5;
        int coinsCount = resType.ConvertTo(resTypes.CoinsType, Toll.Count, percentsFromBaseWorth);
        int merchantScoreCount = resType.ConvertTo(resTypes.MerchantScoreType, Toll.Count, percentsFromBaseWorth);
        result = new List<Requirement>() {
            new Requirement(resTypes.CoinsType, coinsCount),
            new Requirement(resTypes.MerchantScoreType, merchantScoreCount),
          };
      } else {
        Debug.LogError("Toll is not ResourceType");
      }

      return result;
    }
  }
}
