/*
 * Holds a stall order built from a proto: three lines of slots, a reward list per line, and
 * arrival and departure times in the units returned by Common.TimeUtils.CalculateNowTime. Slot
 * state such as loaded or help requested lives on the StallSlot objects. The query methods scan
 * the lines to work out counts, whether help may be called and which line rewards are earned. A
 * line counts as done when every slot in it is loaded, so an empty line also counts as done.
 * Merchant availability also depends on MerchantIsOnLand, which a caller must set.
 */
using System.Collections.Generic;

namespace Assets.Entities {
  public class StallOrder {
    /// <summary>
    /// Copies each proto list into new StallSlot or Requirement objects. A null proto list becomes
    /// an empty list, so Line1 to Line3 and Reward1 to Reward3 are never null after construction,
    /// since nothing else assigns them.
    /// </summary>
    public StallOrder(StallOrder_Proto proto) {
      Line1 = new List<StallSlot>();
      if (proto.Line1 != null) {
        foreach (var protoSlot in proto.Line1) {
          Line1.Add(new StallSlot(protoSlot));
        }
      }
      Line2 = new List<StallSlot>();
      if (proto.Line2 != null) {
        foreach (var protoSlot in proto.Line2) {
          Line2.Add(new StallSlot(protoSlot));
        }
      }
      Line3 = new List<StallSlot>();
      if (proto.Line3 != null) {
        foreach (var protoSlot in proto.Line3) {
          Line3.Add(new StallSlot(protoSlot));
        }
      }
      OrderArrivalTime = proto.OrderArrivalTime;
      OrderDepartureTime = proto.OrderDepartureTime;
      Reward1 = new List<Requirement>();
      if (proto.Reward1 != null) {
        foreach (var requirement in proto.Reward1) {
          Reward1.Add(new Requirement(requirement));
        }
      }
      Reward2 = new List<Requirement>();
      if (proto.Reward2 != null) {
        foreach (var requirement in proto.Reward2) {
          Reward2.Add(new Requirement(requirement));
        }
      }
      Reward3 = new List<Requirement>();
      if (proto.Reward3 != null) {
        foreach (var requirement in proto.Reward3) {
          Reward3.Add(new Requirement(requirement));
        }
      }
      DepartureTimeIncreased = proto.DepartureTimeIncreased;
    }

    public List<StallSlot> Line1 { get; private set; }
    public List<StallSlot> Line2 { get; private set; }
    public List<StallSlot> Line3 { get; private set; }

    public int OrderArrivalTime { get; set; }
    public int OrderDepartureTime { get; set; }
    public bool DepartureTimeIncreased { get; set; }

    /// <summary>
    /// Only MerchantIsAvailable reads this. It starts false, so the merchant is unavailable until a
    /// caller sets it.
    /// </summary>
    bool _merchantIsOnLand;
    public bool MerchantIsOnLand {
      set {
        _merchantIsOnLand = value;
      }
    }

    /// <summary>
    /// ORs HelpRequested over every slot in all three lines, with no early exit. The result is true
    /// if any slot has called for help.
    /// </summary>
    public bool HaveCalledHelpOnSlot() {
      bool result = false;
      for (int i = 0; i < Line1.Count; i++) {
        result |= Line1[i].HelpRequested;
      }

      for (int i = 0; i < Line2.Count; i++) {
        result |= Line2[i].HelpRequested;
      }

      for (int i = 0; i < Line3.Count; i++) {
        result |= Line3[i].HelpRequested;
      }

      return result;
    }

    /// <summary>
    /// Arrival minus now; for example, arrival 1000 and now 940 gives 60. The value goes negative
    /// once arrival has passed.
    /// </summary>
    public int SecondsLeftToShipGameObjectToCome {
      get {
        int nowTime = Common.TimeUtils.CalculateNowTime();
        var stallType = Toolbox.Instance.AdminData.StallType;
        int result = OrderArrivalTime - nowTime;
        return result;
      }
    }

    /// <summary>
    /// True only while the flag is set and now lies in the closed range from arrival to departure,
    /// with both ends included.
    /// </summary>
    public bool MerchantIsAvailable {
      get {
        int nowTime = Common.TimeUtils.CalculateNowTime();
        return _merchantIsOnLand && nowTime >= OrderArrivalTime && nowTime <= OrderDepartureTime;
      }
    }

    /// <summary>
    /// Departure minus now, which goes negative after departure. StallDialogFriendView stops its
    /// countdown once this is zero or below.
    /// </summary>
    public int TimeLeftUntilDeparture {
      get {
        int result = OrderDepartureTime - Common.TimeUtils.CalculateNowTime();
        return result;
      }
    }

    /// <summary>
    /// Finds the line holding a slot with the same Id, checking Line1, then Line2, then Line3. Help
    /// is then allowed only if no slot in that line has HelpRequested set, so each line permits a
    /// single help request. A slot whose Id is in no line gives false.
    /// </summary>
    public bool CanCallHelpOnSlot(StallSlot slot) {
      List<StallSlot> line = null;
      foreach (var stallSlot in Line1) {
        if (stallSlot.Id == slot.Id) {
          line = Line1;
          break;
        }
      }

      if (line == null) {
        foreach (var stallSlot in Line2) {
          if (stallSlot.Id == slot.Id) {
            line = Line2;
            break;
          }
        }
      }

      if (line == null) {
        foreach (var stallSlot in Line3) {
          if (stallSlot.Id == slot.Id) {
            line = Line3;
            break;
          }
        }
      }

      if (line != null) {
        bool haveHelped = false;
        foreach (var stallSlot in line) {
          if (stallSlot.HelpRequested) {
            haveHelped = true;
            break;
          }
        }

        return !haveHelped;
      }

      return false;
    }

    /// <summary>
    /// Returns the loaded count and the slot count of one line; for example, 3 of 4 slots loaded
    /// gives {3, 4}. Index 0 picks Line1 and 1 picks Line2. Any other value, including a negative
    /// one, falls through to Line3.
    /// </summary>
    public int[] GetDoneStateOfLine(int lineIndex) {
      List<StallSlot> line = (lineIndex == 0) ? Line1 : ((lineIndex == 1) ? Line2 : Line3);
      int isDoneCount = 0;
      foreach (var stallSlot in line) {
        if (stallSlot.IsLoaded) {
          isDoneCount++;
        }
      }

      return new[] { isDoneCount, line.Count };
    }

    /// <summary>
    /// Counts lines in which every slot is loaded, giving 0 to 3. An empty line counts because its
    /// loop never clears the flag. StallDialogConfirmWindowView hides its close button when this
    /// returns 3.
    /// </summary>
    public int GetNumberOfFilledLines() {
      int filledLines = 0;

      bool result = true;
      foreach (var stallSlot in Line1) {
        if (!stallSlot.IsLoaded) {
          result = false;
          break;
        }
      }
      if (result) filledLines++;

      result = true;
      foreach (var stallSlot in Line2) {
        if (!stallSlot.IsLoaded) {
          result = false;
          break;
        }
      }
      if (result) filledLines++;

      result = true;
      foreach (var stallSlot in Line3) {
        if (!stallSlot.IsLoaded) {
          result = false;
          break;
        }
      }
      if (result) filledLines++;

      return filledLines;
    }

    /// <summary>
    /// Merges the reward list of each line whose loaded count equals its slot count into a new
    /// list. For example, Reward1 holds 5 coins and Reward2 holds 3 coins. With both lines done,
    /// the result holds one coin entry of 8.
    /// </summary>
    public List<Requirement> GetRewardsAvailable() {
      var result = new List<Requirement>();
      int[] doneState = GetDoneStateOfLine(0);
      if (doneState[0] == doneState[1]) {
        AddStackingReqsRange(result, Reward1);
      }

      doneState = GetDoneStateOfLine(1);
      if (doneState[0] == doneState[1]) {
        AddStackingReqsRange(result, Reward2);
      }

      doneState = GetDoneStateOfLine(2);
      if (doneState[0] == doneState[1]) {
        AddStackingReqsRange(result, Reward3);
      }

      return result;
    }

    /// <summary>
    /// A null reward list is reported through SystemInformationController rather than thrown.
    /// </summary>
    private void AddStackingReqsRange(List<Requirement> stackTo, List<Requirement> reqs) {
      if (reqs != null) {
        foreach (var req in reqs) {
          AddStackingReqs(stackTo, req);
        }
      } else {
        SystemInformationController.Error(Message.MessageModule.STALL, "reqs list is null");
      }
    }

    /// <summary>
    /// If stackTo already holds a requirement with the same type and element, req.Count is added to
    /// it and the method returns. Otherwise req is appended.
    /// </summary>
    private void AddStackingReqs(List<Requirement> stackTo, Requirement req) {
      if (stackTo != null) {
        foreach (var requirement in stackTo) {
          if (requirement.IsTypeAndElementEqual(req)) {
            requirement.Count += req.Count;
            return;
          }
        }
        stackTo.Add(req);
      } else {
        SystemInformationController.Error(Message.MessageModule.STALL, "StackTo list is null");
      }
    }

    public List<Requirement> Reward1 { get; private set; }
    public List<Requirement> Reward2 { get; private set; }
    public List<Requirement> Reward3 { get; private set; }

    /// <summary>
    /// Searches Line1, Line2 and Line3 in that order and returns the first slot with the given Id,
    /// or null if none matches.
    /// </summary>
    public StallSlot GetSlot(long slotId) {
      if (Line1 != null) {
        foreach (var stallSlot in Line1) {
          if (stallSlot.Id == slotId) return stallSlot;
        }
      }

      if (Line2 != null) {
        foreach (var stallSlot in Line2) {
          if (stallSlot.Id == slotId) return stallSlot;
        }
      }

      if (Line3 != null) {
        foreach (var stallSlot in Line3) {
          if (stallSlot.Id == slotId) return stallSlot;
        }
      }

      return null;
    }

    /// <summary>
    /// Puts newSlot in place of the first slot whose Id matches, searching the lines in order.
    /// Nothing changes when no slot matches.
    /// </summary>
    public void ReplaceSlotWithId(long slotIdToReplace, StallSlot newSlot) {
      if (Line1 != null) {
        for (int i = 0; i < Line1.Count; i++) {
          var temp = Line1[i];
          if (temp.Id == slotIdToReplace) {
            Line1[i] = newSlot;
            return;
          }
        }
      }

      if (Line2 != null) {
        for (int i = 0; i < Line2.Count; i++) {
          var temp = Line2[i];
          if (temp.Id == slotIdToReplace) {
            Line2[i] = newSlot;
            return;
          }
        }
      }

      if (Line3 != null) {
        for (int i = 0; i < Line3.Count; i++) {
          var temp = Line3[i];
          if (temp.Id == slotIdToReplace) {
            Line3[i] = newSlot;
            return;
          }
        }
      }
    }

    /// <summary>
    /// Unlike GetDoneStateOfLine, an index outside 0 to 2 returns null here.
    /// </summary>
    public List<StallSlot> GetLine(int index) {
      List<StallSlot> result = null;
      switch (index) {
        case 0:
          result = Line1;
          break;
        case 1:
          result = Line2;
          break;
        case 2:
          result = Line3;
          break;
      }
      return result;
    }
  }
}
