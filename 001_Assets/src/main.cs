/*
 * Tracks timed skill entries for several skill controllers, and checks team conditions for special
 * rules. Each controller's StartSkill only queues a MonsterSkillInfo. UpdateSequence drains that
 * queue into one or more SkillTimeChecker lists, and on frames with an empty queue it subtracts
 * Time.deltaTime so entries run out. Checkers broadcast OnStatusChanged to monsters when entries
 * are added, merged, zeroed or cleared. Owner and id lookups go through Crawl with reusable
 * ListFilter objects. SpecialEffectConditionCheck is static: IsValid needs a condition to hold for
 * the team and at least one monster to match the rule id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The entry list is guarded by locking on the list itself. Most methods read skills.Count before
/// taking the lock as a quick exit for an empty list.
/// </summary>
public class SkillTimeChecker {

  /// <summary>
  /// Entries are kept in insertion order, so a forward walk starts with the oldest entry and a DESC
  /// walk starts with the newest. Entries whose time has reached zero stay in the list until a
  /// Clear path removes them.
  /// </summary>
  private List<MonsterSkillInfo> skills = new List<MonsterSkillInfo>();

  /// <summary>
  /// These filter instances are reused by every search, which overwrites their Owner, SkillId and
  /// Result. A Result is therefore only meaningful until the next search on the same checker.
  /// </summary>
  private CrawlSearchOwner searchOwner = new CrawlSearchOwner();
  private CrawlSearchID searchId = new CrawlSearchID();

  // ------------------------
  // method

  public void Add(MonsterSkillInfo s) {
    // The entry is appended only if Contains does not already find it. The message is sent outside
    // the lock, and only when something was actually appended.
    bool added = false;
    lock (skills) {
      if (!skills.Contains(s)) {
        added = true;
        skills.Add(s);
      }
    }
    if (added) {
      MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
    }
  }


  public MonsterSkillInfo MergeTime(MonsterSkillInfo s) {
    // By default an incoming entry merges only with an entry that has the same id and the same
    // owner.
    return MergeTime(s, true, true);
  }

  /// <summary>
  /// Folds s's time into the first matching entry, or appends s if nothing matches. With both flags
  /// false, the first entry always matches. Example: an existing entry has 3s and s has 2s with the
  /// same id and owner; the existing entry becomes 5s, s becomes 0 and the existing entry is
  /// returned. Callers compare the result with s to tell whether a merge happened.
  /// </summary>
  public MonsterSkillInfo MergeTime(MonsterSkillInfo s, bool checkId, bool checkOwner) {
    lock (skills) {
      if (skills.Count == 0) {
        skills.Add(s);
      }
      else {
        for (int n = 0; n < skills.Count; n++) {
          MonsterSkillInfo info = skills[n];
          if (!checkId || info.GetId() == s.GetId()) {
            if (!checkOwner || info.GetOwner() == s.GetOwner()) {
              info.SetRemainingTime(info.GetReminingTime() + s.GetReminingTime());

              // s is zeroed so the added time exists only in the returned entry.
              s.SetRemainingTime(0f);
              // On the merge path the message is sent while the lock is still held, then the
              // method returns early.
              MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
              return info;
            }
          }
        }
        skills.Add(s);
      }
    }
    MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
    return s;
  }

  /// <summary>
  /// Zeroed entries add nothing to the sum. The total is a float, so any small positive remainder
  /// counts as time left.
  /// </summary>
  public float GetRemainingTime() {
    if (skills.Count <= 0) return 0f;
    lock (skills) {
      float re = 0f;
      for (int n = 0; n < skills.Count; n++) {
        re += skills[n].GetReminingTime();
      }
      return re;
    }
  }

  public int GetRemainingTimeInt() {
    if (skills.Count <= 0) return 0;
    // Rounds up, so a total of 0.2 reports 1. Callers that test for <= 0 therefore see zero only
    // when the total is at or below 0.
    return Mathf.CeilToInt(GetRemainingTime());
  }


  /// <summary>
  /// Zeroes every entry before emptying the list. The MonsterSkillInfo objects come from the
  /// callers of StartSkill, so zeroing them also affects any other reference to the same objects.
  /// </summary>
  public void ClearAndSetAllZeroTime() {
    if (skills.Count <= 0) return;
    bool sendMessage = false;

    lock (skills) {
      for (int n = 0; n < skills.Count; n++) {
        if (skills[n].GetReminingTime() > 0f) {
          skills[n].SetRemainingTime(0f);
          sendMessage = true;
        }
      }
      // The early return already saw items, so this branch normally runs. That means a message
      // goes out even when every time was already zero.
      if (skills.Count > 0) {
        skills.Clear();
        sendMessage = true;
      }
    }

    if (sendMessage) {
      MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
    }
  }


  /// <summary>
  /// Zeroes the owner's entries but keeps them in the list. They stop matching owner and id
  /// searches at once, and they are removed when a later MinusTimeAndClear finds the rounded total
  /// at or below zero.
  /// </summary>
  public void AllCancelByOwner(MonsterInfo mi) {
    if (skills.Count <= 0) return;
    bool sendMessage = false;

    lock (skills) {
      for (int n = 0; n < skills.Count; n++) {
        if (skills[n].GetOwner() == mi) {
          skills[n].SetRemainingTime(0f);
          sendMessage = true;
        }
      }
    }

    if (sendMessage) {
      MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
    }
  }


  /// <summary>
  /// Sends the message only when the list was non-empty at the initial check.
  /// </summary>
  public void Clear() {
    if (skills.Count <= 0) return;
    lock (skills) {
      skills.Clear();
    }
    MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
  }


  /// <summary>
  /// Read without the lock. This count includes entries that are zeroed but not yet removed.
  /// </summary>
  public int Count { get { return skills.Count; } }


  public void MinusTimeAndClear(float t) {
    MinusTimeAndClear(t, false);
  }

  /// <summary>
  /// Spends one budget t across the entries in turn, rather than subtracting t from each. Nothing
  /// happens unless the mission is enabled and a round is playing. Example: entries [2, 3] and t =
  /// 2.5 in forward order. The first entry has 2.5 subtracted and expires, the budget falls to 0.5,
  /// and the second entry is reduced to 2.5. With DESC true, the newest entry is charged first.
  /// </summary>
  public void MinusTimeAndClear(float t, bool DESC) {
    if (!MissionGlobal.IsEnable) return;
    if (!MissionGlobal.Controller.IsRoundPlaying()) {
      return;
    }
    if (skills.Count <= 0) return;
    bool changed = false;

    lock (skills) {
      float time = t;
      for (int n = 0; n < skills.Count; n++) {
        int i = n;
        if (DESC) {
          i = skills.Count - n - 1;
        }
        MonsterSkillInfo info = skills[i];
        float checkTime = info.GetReminingTime();
        info.MinusReminingTime(time);

        // Only a change from positive to zero or below counts, so entries that were already zeroed
        // do not trigger a message.
        if (checkTime > 0f && info.GetReminingTime() <= 0f) {
          changed = true;
        }

        // An already zeroed entry has checkTime 0, so the budget passes through it unchanged to
        // the next entry.
        time -= checkTime;
        if (time <= 0f) {
          break;
        }
      }
    }
    // Once the rounded total reaches zero, the whole list is emptied. Clear sends its own
    // OnStatusChanged, and changed then causes a second one.
    if (GetRemainingTimeInt() <= 0) {
      changed = true;
      Clear();
    }

    if (changed) {
      MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
    }
  }


  /// <summary>
  /// Subtracts the full t from every entry, so all timers run down side by side. It returns how
  /// many entries went from positive to zero or below during this call. Example: entries [1, 0.5,
  /// 3] with t = 0.6 give offCount 1, from the middle entry.
  /// </summary>
  public int MinusTimeParallelAndClear(float t) {
    int offCount = 0;
    if (!MissionGlobal.IsEnable) return offCount;
    if (!MissionGlobal.Controller.IsRoundPlaying()) {
      return offCount;
    }
    if (skills.Count <= 0) return offCount;
    bool changed = false;

    lock (skills) {
      for (int n = 0; n < skills.Count; n++) {
        MonsterSkillInfo info = skills[n];
        float checkTime = info.GetReminingTime();
        info.MinusReminingTime(t);

        if (checkTime > 0f && info.GetReminingTime() <= 0f) {
          changed = true;
          offCount++;
        }
      }
    }
    if (GetRemainingTimeInt() <= 0) {
      changed = true;
      Clear();
    }

    if (changed) {
      MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
    }
    return offCount;
  }


  /// <summary>
  /// Adds GetSkillValue only for entries that still have positive time, so zeroed entries waiting
  /// for removal are ignored.
  /// </summary>
  public int GetTotalEnableSkillValue() {
    if (skills.Count <= 0) return 0;
    int total = 0;

    lock (skills) {
      for (int n = 0; n < skills.Count; n++) {
        if (skills[n].GetReminingTime() > 0f) {
          total += skills[n].GetSkillValue();
        }
      }
    }
    return total;
  }


  public int GetTopEnableSkillValue() {
    return GetTopEnableSkillValue(false);
  }

  /// <summary>
  /// Returns 0 when no entry has time left. DESC false picks the oldest active entry and true picks
  /// the newest.
  /// </summary>
  public int GetTopEnableSkillValue(bool DESC) {
    MonsterSkillInfo value = GetTopEnableSkill(DESC);
    if (value != null) {
      return value.GetSkillValue();
    }
    return 0;
  }

  public MonsterSkillInfo GetTopEnableSkill() {
    return GetTopEnableSkill(false);
  }

  public MonsterSkillInfo GetTopEnableSkill(bool DESC) {
    // Returns the first entry with positive time in the chosen order, or null if there is none.
    if (skills.Count <= 0) return null;

    lock (skills) {
      for (int n = 0; n < skills.Count; n++) {
        int i = n;
        if (DESC) {
          i = skills.Count - n - 1;
        }
        if (skills[i].GetReminingTime() > 0f) {
          return skills[i];
        }
      }
    }
    return null;
  }


  /// <summary>
  /// Uses the shared searchOwner. Because that filter keeps its first hit, DESC true gives the
  /// owner's newest active entry.
  /// </summary>
  public MonsterSkillInfo GetTopEnableSkill(MonsterInfo owner, bool DESC) {
    if (skills.Count == 0) return null;
    searchOwner.Owner = owner;
    Crawl(searchOwner, DESC);
    return searchOwner.Result;
  }
  public int GetTopEnableSkillValue(MonsterInfo owner, bool DESC) {
    MonsterSkillInfo value = GetTopEnableSkill(owner, DESC);
    if (value != null) {
      return value.GetSkillValue();
    }
    return 0;
  }


  public void Crawl(ListFilter filter) {
    Crawl(filter, false);
  }
  /// <summary>
  /// BeforeCrawl and AfterCrawl run even on an empty list, so a filter's Result is reset to null
  /// before every search. Proc is called for each entry while the lock is held.
  /// </summary>
  public void Crawl(ListFilter filter, bool DESC) {
    filter.BeforeCrawl();
    if (skills.Count > 0) {
      lock (skills) {
        for (int n = 0; n < skills.Count; n++) {
          int i = n;
          if (DESC) {
            i = skills.Count - n - 1;
          }
          filter.Proc(skills[i]);
        }
      }
    }
    filter.AfterCrawl();
  }


  /// <summary>
  /// Searches newest first. It is true only if the owner has an entry with positive time, so
  /// entries zeroed by AllCancelByOwner no longer count.
  /// </summary>
  public bool ContainOwner(MonsterInfo mi) {
    searchOwner.Owner = mi;
    Crawl(searchOwner, true);
    if (searchOwner.Result != null) return true;
    return false;
  }

  public bool ContainSkillId(int skillId) {
    searchId.SkillId = skillId;
    Crawl(searchId, true);
    if (searchId.Result != null) return true;
    return false;
  }


  /// <summary>
  /// Filters are driven by Crawl: BeforeCrawl once, then Proc for each entry in order, then
  /// AfterCrawl once.
  /// </summary>
  public interface ListFilter {
    void BeforeCrawl();
    void Proc(MonsterSkillInfo s);
    void AfterCrawl();
  }
}

// ----------------------------
// search classes
public class CrawlSearchOwner : SkillTimeChecker.ListFilter {
  /// <summary>
  /// The caller sets Owner before Crawl, and Crawl leaves the match in Result.
  /// </summary>
  public MonsterInfo Owner;
  public MonsterSkillInfo Result;

  public CrawlSearchOwner() {
  }

  public void BeforeCrawl() {
    Result = null;
  }
  public void AfterCrawl() {
  }
  public void Proc(MonsterSkillInfo s) {
    // Checking Result == null keeps the first hit, so the crawl direction decides which entry is
    // found.
    if (Result == null && s.GetOwner() == Owner && s.GetReminingTime() > 0f) {
      Result = s;
    }
  }
}
/// <summary>
/// Works like CrawlSearchOwner, but matches on skill id instead of owner.
/// </summary>
public class CrawlSearchID : SkillTimeChecker.ListFilter {

  public int SkillId;
  public MonsterSkillInfo Result;

  public CrawlSearchID() {
  }

  public void BeforeCrawl() {
    Result = null;
  }
  public void AfterCrawl() {
  }
  public void Proc(MonsterSkillInfo s) {
    if (Result == null && s.GetId() == SkillId && s.GetReminingTime() > 0f) {
      Result = s;
    }
  }
}

/// <summary>
/// Keeps SlipperTime entries in one checker and switches the board material on or off every update,
/// based on whether any time is left.
/// </summary>
public class SlipperSkill : AbstractSkillController {
  private SkillTimeChecker timeSlipperBoard = new SkillTimeChecker();

  private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

  public SlipperSkill() {
  }

  public override bool HasSkill(MonsterSkillInfo skillInfo) {
    int id = skillInfo.GetId();

    if (id == (int)SkillIds.SlipperTime) return true;

    return false;
  }

  public override void InitSkill() {
  }

  /// <summary>
  /// Only enqueues under the queue lock. Adding the entry to the checker waits until the next
  /// UpdateSequence.
  /// </summary>
  public override void StartSkill(MonsterSkillInfo skillInfo) {
    lock (queues) {
      queues.Enqueue(skillInfo);
    }
  }

  public override void UpdateSequence() {
    // On a frame that processes queued skills, no time is subtracted; timers run down only on
    // frames with an empty queue.
    if (queues.Count > 0) {
      lock (queues) {
        while (queues.Count > 0) {
          MonsterSkillInfo skillInfo = queues.Dequeue();
          int id = skillInfo.GetId();

          if (id == (int)SkillIds.SlipperTime) {
            timeSlipperBoard.Add(skillInfo);
          }
        }
      }
    }
    else {
      // Forward order: the oldest entry uses up the frame's time first.
      timeSlipperBoard.MinusTimeAndClear(Time.deltaTime);
    }

    // Rounding up keeps the material on until the total time is at or below zero.
    if (timeSlipperBoard.GetRemainingTimeInt() > 0)
    {
        MissionGlobal.Stage.Stage3D.ChangeBoardMaterial(true);
    }
    else
    {
        MissionGlobal.Stage.Stage3D.ChangeBoardMaterial(false);
    }
  }

  public override void ForceCancel() {
    timeSlipperBoard.ClearAndSetAllZeroTime();
  }

  public override void ForceCancelByOwner(MonsterInfo mi) {
    timeSlipperBoard.AllCancelByOwner(mi);
  }
  /// <summary>
  /// True only while this owner has an entry with positive time.
  /// </summary>
  public override bool IsEnableEffect(MonsterInfo mi) {
    if (timeSlipperBoard.ContainOwner(mi)) return true;
    return false;
  }

}

/// <summary>
/// Handles Copy only. It has no timer, so its cancel methods do nothing and IsEnableEffect is
/// always false.
/// </summary>
public class SpecialSkill : AbstractSkillController {

  private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

  public SpecialSkill() {
  }

  public override bool HasSkill(MonsterSkillInfo skillInfo) {
    int id = skillInfo.GetId();
    if (id == (int)SkillIds.Copy) return true;
    return false;
  }

  public override void InitSkill() {
  }

  public override void StartSkill(MonsterSkillInfo skillInfo) {
    lock (queues) {
      queues.Enqueue(skillInfo);
    }
  }

  public override void UpdateSequence() {

    if (queues.Count > 0) {
      lock (queues) {
        while (queues.Count > 0) {
          MonsterSkillInfo skillInfo = queues.Dequeue();
          int id = skillInfo.GetId();

          switch (id) {
            case (int)SkillIds.Copy:
              // The copy is started first, then the info is zeroed so it reads as used up at once.
              MissionGlobal.Skill.StartCopySkill(skillInfo);
              skillInfo.SetRemainingTime(0f);
              break;
          }

        }
      }
    }
    else {
    }
  }

  public override void ForceCancel() {
  }

  public override void ForceCancelByOwner(MonsterInfo mi) {
  }
  public override bool IsEnableEffect(MonsterInfo mi) {
    return false;
  }

}

/// <summary>
/// Tracks Confusion and StopEnemySkill timers. SleepAll has no timer and only notifies enemies.
/// </summary>
public class StateSkill : AbstractSkillController {

  private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

  private SkillTimeChecker timeConfusion = new SkillTimeChecker();

  private SkillTimeChecker timeStopEnemySkill = new SkillTimeChecker();

  public StateSkill() {
  }

  public override bool HasSkill(MonsterSkillInfo skillInfo) {
    int id = skillInfo.GetId();

    if (id == (int)SkillIds.Confusion ||
        id == (int)SkillIds.IM_Confusion ||
        id == (int)SkillIds.SleepAll ||
        id == (int)SkillIds.IM_SleepAll ||
        id == (int)SkillIds.StopEnemySkill ||
        id == (int)SkillIds.IM_StopEnemySkill) {
      return true;
    }
    return false;
  }

  public override void InitSkill() {
  }

  public override void StartSkill(MonsterSkillInfo skillInfo) {
    lock (queues) {
      queues.Enqueue(skillInfo);
    }
    // SleepAll entries are zeroed at start but still queued, so UpdateSequence still sends
    // OnSleepSkill for them.
    if (skillInfo.GetId() == (int)SkillIds.SleepAll || skillInfo.GetId() == (int)SkillIds.IM_SleepAll) {
      skillInfo.SetRemainingTime(0f);
    }
  }

  public override void UpdateSequence() {
    if (queues.Count > 0) {
      lock (queues) {
        while (queues.Count > 0) {
          MonsterSkillInfo skillInfo = queues.Dequeue();
          int id = skillInfo.GetId();

          if (id == (int)SkillIds.Confusion || id == (int)SkillIds.IM_Confusion) {
            // Merges by both id and owner, so Confusion and IM_Confusion never merge with each
            // other. When a merge happens, the older entry is re-registered through
            // AddActiveSkill.
            MonsterSkillInfo add = timeConfusion.MergeTime(skillInfo);
            if (add != skillInfo) {
              AddActiveSkill(add, skillInfo.GetOwner());
            }
            PutBuildUpEffect2Monster(skillInfo.GetOwner());
            MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.LockOnLimit);

            MissionGlobal.Stage.GUI2D.AutoLockOnLeft();
          }

          if (id == (int)SkillIds.SleepAll || id == (int)SkillIds.IM_SleepAll) {
            MissionMessageProxy.SendToEnemies(MissionMessage.OnSleepSkill, skillInfo);
          }

          if (id == (int)SkillIds.StopEnemySkill || id == (int)SkillIds.IM_StopEnemySkill) {
            // Add does not merge, so each cast is a separate entry and the checker's total is the
            // sum of all of them.
            timeStopEnemySkill.Add(skillInfo);
            PutBuildUpEffect2Monster(skillInfo.GetOwner());
            AddEffectSkillEnemyAll(skillInfo);

            PutEnemySkillEffectAll();
          }
        }
      }
    }
    else {
      // DESC is true, so the newest entry uses up each frame's time first.
      timeConfusion.MinusTimeAndClear(UnityEngine.Time.deltaTime, true);
      timeStopEnemySkill.MinusTimeAndClear(UnityEngine.Time.deltaTime, true);
    }
  }

  public override void ForceCancel() {
    timeConfusion.ClearAndSetAllZeroTime();
    timeStopEnemySkill.ClearAndSetAllZeroTime();
  }

  public override void ForceCancelByOwner(MonsterInfo mi) {
    timeConfusion.AllCancelByOwner(mi);
    timeStopEnemySkill.AllCancelByOwner(mi);
  }

  /// <summary>
  /// Compares the float total, so even a fraction of a second left counts as confused.
  /// </summary>
  public bool IsConfusion() {
    if (timeConfusion.GetRemainingTime() > 0f) return true;
    return false;
  }

  public bool IsStopEnemySkill() {
    if (timeStopEnemySkill.GetRemainingTime() > 0f) return true;
    return false;
  }
  public override bool IsEnableEffect(MonsterInfo mi) {
    if (timeConfusion.ContainOwner(mi)) return true;
    if (timeStopEnemySkill.ContainOwner(mi)) return true;
    return false;
  }

  /// <summary>
  /// While confusion is active, AutoLockOnLeft is applied again on round start and whenever an
  /// enemy dies.
  /// </summary>
  public override void OnMessage(MissionMessage type, object msg) {

    switch (type) {
      case MissionMessage.OnRoundStart:
      case MissionMessage.OnDeadEnemy:
        if (IsConfusion()) {
          MissionGlobal.Stage.GUI2D.AutoLockOnLeft();
        }
        break;
    }
  }

}

public class SweepSkill : AbstractSkillController {

  private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

  /// <summary>
  /// Sweep entries are per owner and merge; AllSweep entries are appended and cover every monster.
  /// </summary>
  private SkillTimeChecker timeSweep = new SkillTimeChecker();
  private SkillTimeChecker timeAllSweep = new SkillTimeChecker();

  public SweepSkill() {
  }

  public override bool HasSkill(MonsterSkillInfo skillInfo) {
    int id = skillInfo.GetId();

    return (id == (int)SkillIds.Sweep || id == (int)SkillIds.AllSweep);
  }

  public override void InitSkill() {
  }

  public override void StartSkill(MonsterSkillInfo skillInfo) {
    lock (queues) {
      queues.Enqueue(skillInfo);
    }
  }

  public override void UpdateSequence() {
    if (queues.Count > 0) {
      lock (queues) {
        while (queues.Count > 0) {
          MonsterSkillInfo skillInfo = queues.Dequeue();
          int id = skillInfo.GetId();

          // A single queued entry is handled by at most one of these branches, because its id is
          // either AllSweep or Sweep.
          if (id == (int)SkillIds.AllSweep) {
            timeAllSweep.Add(skillInfo);
            PutBuildUpEffect2MonsterAll();
          }
          if (id == (int)SkillIds.Sweep) {
            MonsterSkillInfo add = timeSweep.MergeTime(skillInfo);
            if (add != skillInfo) {
              AddActiveSkill(add, skillInfo.GetOwner());
            }
            PutBuildUpEffect2Monster(skillInfo.GetOwner());
          }
        }
      }
    }
    else {
      // While any AllSweep entry remains, including zeroed ones not yet removed, Sweep timers do
      // not run down.
      if (timeAllSweep.Count > 0) {
        timeAllSweep.MinusTimeAndClear(Time.deltaTime);
      }
      else {
        // Each owner's Sweep entry runs down on its own; the returned expiry count is not used.
        timeSweep.MinusTimeParallelAndClear(Time.deltaTime);
      }
    }
  }

  /// <summary>
  /// Any AllSweep time left, rounded up, covers every monster. Otherwise the monster needs its own
  /// Sweep entry with positive time.
  /// </summary>
  public bool CheckSweepAttack(MonsterInfo mi) {
    if (timeAllSweep.GetRemainingTimeInt() > 0) return true;

    return timeSweep.ContainOwner(mi);
  }

  public override void ForceCancel() {
    timeAllSweep.ClearAndSetAllZeroTime();
    timeSweep.ClearAndSetAllZeroTime();
  }

  public override void ForceCancelByOwner(MonsterInfo mi) {
    timeAllSweep.AllCancelByOwner(mi);
    timeSweep.AllCancelByOwner(mi);
  }
  /// <summary>
  /// The AllSweep test here uses Count, which also counts zeroed entries until the list is cleared.
  /// CheckSweepAttack instead requires time left.
  /// </summary>
  public override bool IsEnableEffect(MonsterInfo mi) {
    if (timeSweep.ContainOwner(mi)) return true;
    if (timeAllSweep.Count > 0) return true;

    return false;
  }

}

/// <summary>
/// GreatWall entries go to timeMix and raise both guards; LeftWall and RightWall each raise one
/// side.
/// </summary>
public class WallSkill : AbstractSkillController {

  private SkillTimeChecker timeLeft = new SkillTimeChecker();

  private SkillTimeChecker timeRight = new SkillTimeChecker();

  private SkillTimeChecker timeMix = new SkillTimeChecker();

  private Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();

  public WallSkill() {
  }

  public override bool HasSkill(MonsterSkillInfo skillInfo) {
    int id = skillInfo.GetId();

    if (id == (int)SkillIds.GreatWall ||
        id == (int)SkillIds.LeftWall ||
        id == (int)SkillIds.RightWall) {
      return true;
    }
    return false;
  }

  public override void InitSkill() {
  }

  public override void StartSkill(MonsterSkillInfo skillInfo) {
    lock (queues) {
      queues.Enqueue(skillInfo);
    }
  }

  public override void UpdateSequence() {

    if (queues.Count > 0) {
      lock (queues) {
        while (queues.Count > 0) {
          MonsterSkillInfo skillInfo = queues.Dequeue();
          int id = skillInfo.GetId();

          if (id == (int)SkillIds.GreatWall) {
            timeMix.Add(skillInfo);
          }
          if (id == (int)SkillIds.LeftWall) {
            timeLeft.Add(skillInfo);
          }
          if (id == (int)SkillIds.RightWall) {
            timeRight.Add(skillInfo);
          }
        }
      }
    }
    else {
      // While any GreatWall entry remains, the left and right timers are paused.
      if (timeMix.Count > 0) {
        timeMix.MinusTimeAndClear(Time.deltaTime);
      }
      else {
        timeLeft.MinusTimeAndClear(Time.deltaTime);
        timeRight.MinusTimeAndClear(Time.deltaTime);
      }
    }

    // Each side adds the shared timeMix to its own timer. Example: timeMix 0, timeLeft 1.3 and
    // timeRight 0 give remainLeft 2 and remainRight 0, so only the left guard is up.
    int remainLeft = (timeMix.GetRemainingTimeInt() + timeLeft.GetRemainingTimeInt());
    int remainRight = (timeMix.GetRemainingTimeInt() + timeRight.GetRemainingTimeInt());

    EffectObjectPool3D eff = MissionGlobal.Stage.Stage3D.EffectObjectPool;

    SideGuard left = MissionGlobal.Stage.Stage3D.SideGuardLeft;
    SideGuard right = MissionGlobal.Stage.Stage3D.SideGuardRight;

    if (remainLeft > 0) {
      // The smoke effect is placed only while the guard reports Bottom, when the guard is asked to
      // rise from the down state; SetPosition(true) itself is called every frame.
      if (left.GetState() == SideGuard.State.Bottom) {
        eff.PutEffect(new Vector3(-6.3f, -2.5f, 0.5f), eff.effectSmork01,
                      string.Empty, 3f);
      }
      left.SetPosition(true);
    }
    else {
      left.SetPosition(false);
    }
    if (remainRight > 0) {
      if (right.GetState() == SideGuard.State.Bottom) {
        // Mirrors the left effect position on the x axis.
        eff.PutEffect(new Vector3(6.3f, -2.5f, 0.5f), eff.effectSmork01,
                      string.Empty, 3f);
      }
      right.SetPosition(true);
    }
    else {
      right.SetPosition(false);
    }
  }

  /// <summary>
  /// Each of the three checkers is zeroed and emptied, so both guards lower on the next update.
  /// </summary>
  public override void ForceCancel() {
    timeMix.ClearAndSetAllZeroTime();
    timeLeft.ClearAndSetAllZeroTime();
    timeRight.ClearAndSetAllZeroTime();
  }

  public override void ForceCancelByOwner(MonsterInfo mi) {
    timeMix.AllCancelByOwner(mi);
    timeLeft.AllCancelByOwner(mi);
    timeRight.AllCancelByOwner(mi);
  }

  public override bool IsEnableEffect(MonsterInfo mi) {
    if (timeLeft.ContainOwner(mi)) return true;
    if (timeRight.ContainOwner(mi)) return true;
    if (timeMix.ContainOwner(mi)) return true;

    return false;
  }

}

/// <summary>
/// These fields line up with the parameters of SpecialEffectConditionCheck.IsValid. Subclasses
/// report which RuleType they are.
/// </summary>
public abstract class AbstractSpecialRuleInfo {
  public enum RuleType {
    UseEnemySkill,
    AttackRatio,
    HPUp,
    CompareAttributeLogic
  };

  public int ConditionId;

  public int ConditionValue;

  public int RuleId;
  public int RuleValue;

  public abstract RuleType GetRuleType();

}

public class SpecialEffectConditionCheck {
  public enum Exp {
    Under,
    Over,
    Equal
  }

  /// <summary>
  /// True only when the condition holds for the team and at least one monster that passes the
  /// per-monster filter matches RuleId.
  /// </summary>
  public static bool IsValid(int ConditionId, int ConditionValue, int RuleId, MonsterTeamInfo team) {
    if (IsValidConditions(ConditionId, ConditionValue, team) &&
      CheckRuleContainMonster(ConditionId, ConditionValue, RuleId, team)) {
      return true;
    }
    return false;
  }

  public static bool IsValidConditions(int ConditionId, int ConditionValue, MonsterTeamInfo team) {
    // Ids 300, 301 and 303 are tested per monster and pass if any single monster passes; helpers
    // are included here. Example: id 301 with value 20 is true if any monster has Cost >= 20.
    switch (ConditionId) {
      case 300:
      case 301:
      case 303:
        for (int n = 0; n < team.Count(); n++) {
          if (CheckConditionSub(ConditionId, ConditionValue, team.GetMonster(n))) {
            return true;
          }
        }
        return false;
      default:
        return CheckCondition(ConditionId, ConditionValue, team);
    }
  }

  public static bool CheckCondition(int ConditionId, int ConditionValue, MonsterTeamInfo team) {
    // For the coded ids, a final 1 selects Over and a final 0 selects Under; 202 selects Equal.
    // The family picks the counted value. Example: 521 with value 3 needs at least 3 non-helper
    // monsters with Species 2. Unlisted ids return false.
    switch (ConditionId) {
      case 201:
        return CheckTeamCost(ConditionValue, Exp.Over, team);
      case 200:
        return CheckTeamCost(ConditionValue, Exp.Under, team);
      case 202:
        return CheckTeamCost(ConditionValue, Exp.Equal, team);
      case 100:
        return true;

      case 521:
        return CheckSpeciesNum(ConditionValue, Exp.Over, team, 2);
      case 520:
        return CheckSpeciesNum(ConditionValue, Exp.Under, team, 2);
      // These ids return true here without a check. IsValidConditions sends them to the
      // per-monster path instead of this method.
      case 301:
        return true;
      case 300:
        return true;
      case 303:
        return true;
      case 541:
        return CheckSpeciesNum(ConditionValue, Exp.Over, team, 4);
      case 540:
        return CheckSpeciesNum(ConditionValue, Exp.Under, team, 4);
      case 551:
        return CheckSpeciesNum(ConditionValue, Exp.Over, team, 5);
      case 550:
        return CheckSpeciesNum(ConditionValue, Exp.Under, team, 5);
      case 411:
        return CheckAttributeNum(ConditionValue, Exp.Over, team, 1);
      case 410:
        return CheckAttributeNum(ConditionValue, Exp.Under, team, 1);
      case 531:
        return CheckSpeciesNum(ConditionValue, Exp.Over, team, 3);
      case 530:
        return CheckSpeciesNum(ConditionValue, Exp.Under, team, 3);
      case 441:
        return CheckAttributeNum(ConditionValue, Exp.Over, team, 4);
      case 440:
        return CheckAttributeNum(ConditionValue, Exp.Under, team, 4);
      case 461:
        return CheckAttributeNum(ConditionValue, Exp.Over, team, 6);
      case 460:
        return CheckAttributeNum(ConditionValue, Exp.Under, team, 6);
      case 451:
        return CheckAttributeNum(ConditionValue, Exp.Over, team, 5);
      case 450:
        return CheckAttributeNum(ConditionValue, Exp.Under, team, 5);
      case 511:
        return CheckSpeciesNum(ConditionValue, Exp.Over, team, 1);
      case 510:
        return CheckSpeciesNum(ConditionValue, Exp.Under, team, 1);
      case 431:
        return CheckAttributeNum(ConditionValue, Exp.Over, team, 3);
      case 430:
        return CheckAttributeNum(ConditionValue, Exp.Under, team, 3);
      case 421:
        return CheckAttributeNum(ConditionValue, Exp.Over, team, 2);
      case 420:
        return CheckAttributeNum(ConditionValue, Exp.Under, team, 2);
      case 561:
        return CheckAttackCoinNum(ConditionValue, Exp.Over, team, 1);
      case 560:
        return CheckAttackCoinNum(ConditionValue, Exp.Under, team, 1);
      case 571:
        return CheckAttackCoinNum(ConditionValue, Exp.Over, team, 2);
      case 570:
        return CheckAttackCoinNum(ConditionValue, Exp.Under, team, 2);
      case 581:
        return CheckAttackCoinNum(ConditionValue, Exp.Over, team, 3);
      case 580:
        return CheckAttackCoinNum(ConditionValue, Exp.Under, team, 3);
    }
    return false;
  }

  /// <summary>
  /// Applies only the per-monster cost ids. Any other id returns true, so for team-wide conditions
  /// every monster passes this filter in CheckRuleContainMonster.
  /// </summary>
  public static bool CheckConditionSub(int ConditionId, int ConditionValue, MonsterInfo mi) {
    switch (ConditionId) {
      case 301:
        return CheckCost(ConditionValue, Exp.Over, mi);
      case 300:
        return CheckCost(ConditionValue, Exp.Under, mi);
      case 303:
        return CheckCost(ConditionValue, Exp.Equal, mi);
    }
    return true;
  }

  /// <summary>
  /// Helpers are skipped. Example: costs 10 and 15 plus a helper with 30 give 25.
  /// </summary>
  private static bool CheckTeamCost(int threshold, Exp exp, MonsterTeamInfo team) {
    int cost = 0;
    for (int n = 0; n < team.Count(); n++) {
      MonsterInfo mi = team.GetMonster(n);
      if (mi.Helper) continue;
      cost += mi.Cost;
    }
    return expression(threshold,exp,cost);
  }

  private static bool CheckSpeciesNum(int threshold, Exp exp, MonsterTeamInfo team, int species) {
    int point = 0;
    for (int n = 0; n < team.Count(); n++) {
      MonsterInfo mi = team.GetMonster(n);
      if (mi.Helper) continue;
      if (mi.Species == species) {
        point++;
      }
    }
    return expression(threshold, exp, point);
  }

  private static bool CheckAttributeNum(int threshold, Exp exp, MonsterTeamInfo team, int attribute) {
    int point = 0;
    for (int n = 0; n < team.Count(); n++) {
      MonsterInfo mi = team.GetMonster(n);
      if (mi.Helper) continue;
      if (mi.Attribute == attribute) {
        point++;
      }
    }
    return expression(threshold, exp, point);
  }

  /// <summary>
  /// Here n is the GetAttackTurnMax value to count; the loop uses i so it does not shadow n.
  /// </summary>
  private static bool CheckAttackCoinNum(int threshold, Exp exp, MonsterTeamInfo team, int n) {
    int point = 0;
    for (int i = 0; i < team.Count(); i++) {
      MonsterInfo mi = team.GetMonster(i);
      if (mi.Helper) continue;
      if (mi.GetAttackTurnMax() == n) {
        point++;
      }
    }
    return expression(threshold, exp, point);
  }

  private static bool CheckCost(int threshold, Exp exp, MonsterInfo mi) {
    return expression(threshold, exp, mi.Cost);
  }

  /// <summary>
  /// Under and Over are both inclusive. Example: with threshold 3, a point of 3 passes Under, Over
  /// and Equal.
  /// </summary>
  private static bool expression(int threshold, Exp exp, int point) {
    switch (exp) {
      case Exp.Under:
        if (point <= threshold) {
          return true;
        }
        break;
      case Exp.Over:
        if (point >= threshold) {
          return true;
        }
        break;
      case Exp.Equal:
        if (point == threshold) {
          return true;
        }
        break;
    }
    return false;
  }

  /// <summary>
  /// Walks every monster, including helpers, that passes the per-monster filter. A rule in the all
  /// group matches at once; otherwise the monster must match the rule's species, attribute or
  /// attack coin count.
  /// </summary>
  public static bool CheckRuleContainMonster(int ConditionId, int ConditionValue, int RuleId, MonsterTeamInfo team) {
    for (int n = 0; n < team.Count(); n++) {
      MonsterInfo mi = team.GetMonster(n);
      if (CheckConditionSub(ConditionId, ConditionValue, mi)) {
        if (IsRuleAll(RuleId)) {
          return true;
        }
        // The getters return 0 for ids they do not list, so for such a rule these comparisons test
        // whether the monster's value is 0.
        if (mi.Species == GetRuleTargetSpecies(RuleId)) {
          return true;
        }
        if (mi.Attribute == GetRuleTargetAttribute(RuleId)) {
          return true;
        }
        if (mi.GetAttackTurnMax() == GetRuleTargetAttackCoinNum(RuleId)) {
          return true;
        }
      }
    }
    return false;
  }

  public static bool IsRuleAll(int RuleId) {

    // These rule ids target every monster, so any monster passing the filter is enough.
    switch (RuleId) {
      case 100:
      case 200:
      case 400:
      case 410:
      case 500:
      case 510:
        return true;
    }

    return false;
  }

  public static int GetRuleTargetSpecies(int RuleId) {
    // Each target value here is reached from one id in the 43x range and one id in the 52x–53x
    // range.
    switch (RuleId) {
      case 435:
      case 531:
        return 5;
      case 433:
      case 529:
        return 3;
      case 434:
      case 530:
        return 4;
      case 431:
      case 527:
        return 1;
      case 432:
      case 528:
        return 2;
    }
    return 0;
  }

  public static int GetRuleTargetAttribute(int RuleId) {
    // Each target value here is reached from one id in the 42x range and one id in the 52x range.
    switch (RuleId) {
      case 423:
      case 523:
        return 3;
      case 422:
      case 522:
        return 2;
      case 421:
      case 521:
        return 1;
      case 425:
      case 525:
        return 5;
      case 424:
      case 524:
        return 4;
      case 426:
      case 526:
        return 6;
    }
    return 0;
  }

  public static int GetRuleTargetAttackCoinNum(int RuleId) {
    // Each target value here is reached from one id in the 44x range and one id in the 54x range.
    switch (RuleId) {
      case 440:
      case 540:
        return 1;
      case 441:
      case 541:
        return 2;
      case 442:
      case 542:
        return 3;
    }
    return 0;
  }
}
