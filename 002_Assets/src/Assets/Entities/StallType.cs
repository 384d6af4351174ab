/*
 * Static stall definition read from admin data: unlock level, scene position and outline shape,
 * restore costs and rewards, and merchant timings. It also holds the tolls for extending a
 * merchant's stay or making it arrive at once, and the percentage used to value helper rewards.
 * Lists taken from the proto become empty rather than null. The UI prefab name and the two ship
 * timings are fixed here instead of read from the proto. TryGetIntId and TryGetShape hand the Id
 * and outline to the base Type.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities {
  public class StallType : Type {
    public StallType(StallType_Proto proto) {
      Id = proto.Id;
      LevelForAvailable = proto.LevelForAvailable;
      Name = proto.Name;
      Position = new Vector3(proto.Position);
      PrefabForScene = proto.PrefabForScene;
      // Fixed name, so every stall opens the same dialog prefab whatever the proto holds.
      PrefabForUIName = "StallDialogView";
      RewardForRestore = new List<Requirement>();
      if (proto.RewardForRestore != null) {
        foreach (var requirement in proto.RewardForRestore) {
          RewardForRestore.Add(new Requirement(requirement));
        }
      }
      SecondsToDelayMerchantDeparture = proto.SecondsToDelayMerchantDeparture;
      DelayForMerhantToReturn = proto.DelayForMerhantToReturn;
      Shape = new List<Vector3>();
      if (proto.Shape != null) {
        foreach (var protoPoint in proto.Shape) {
          Shape.Add(new Vector3(protoPoint));
        }
      }
      TimeForRestore = proto.TimeForRestore;
      TollForIncreaseMerchantStay = new Requirement(proto.TollForIncreaseMerchantStay);
      TollForMerchantToComeInstantly = new Requirement(proto.TollForMerchantToComeInstantly);
      TollForRestore = new List<Requirement>();
      if (proto.TollForRestore != null) {
        foreach (var requirement in proto.TollForRestore) {
          TollForRestore.Add(new Requirement(requirement));
        }
      }
      ZoneToPlace = proto.ZoneToPlace;
      // A whole percent; StallSlot.GetRewardsForFriendHelper scales it by 0.01 and then by 0.5.
      PercentsFromBaseWorth = proto.PercentsFromBaseWorth;
      ComingSoonSprite = proto.ComingSoonSprite;
      ComingSoonLocalizationKey = proto.ComingSoonLocalizationKey;

      // Fixed ship timings in seconds, not taken from the proto.
      SecondsShipGameObjectToCome = 10;
      SecondsShipGameObjectToFlyAway = 15;
    }
    
    public int Id { get; private set; }
    public int LevelForAvailable { get; private set; }
    public Vector3 Position { get; private set; }
    public string PrefabForScene { get; private set; }
    public List<Requirement> TollForRestore { get; private set; }
    public List<Requirement> RewardForRestore { get; private set; }
    public int SecondsToDelayMerchantDeparture { get; private set; }
    public int DelayForMerhantToReturn { get; private set; }
    public List<Vector3> Shape { get; private set; }
    public int TimeForRestore { get; private set; }
    public Requirement TollForIncreaseMerchantStay { get; private set; }
    public Requirement TollForMerchantToComeInstantly { get; private set; }
    public int ZoneToPlace { get; private set; }
    public int PercentsFromBaseWorth { get; private set; }

    public string ComingSoonSprite { get; private set; }
    public string ComingSoonLocalizationKey { get; private set; }

    public int SecondsShipGameObjectToCome { get; private set; }
    public int SecondsShipGameObjectToFlyAway { get; private set; }

    public override int TryGetIntId() {
      return Id;
    }

    public override List<Vector3> TryGetShape() {
      return Shape;
    }
  }
}
