/*
 * Turns each item of a Requirements set into a RejectEntry that tells whether game state meets it.
 * The entry comes either as a plain RejectEntry read now or as a Prop<RejectEntry> mapped over the
 * relevant state value. Every public entry point goes through CheckAny, which dispatches on the
 * item's type tag to one per-type checker; the bool autoProp picks the form, and the generic T
 * must match that choice. Hero items yield null, which the list builders filter out and the bool
 * checks treat as passing. The public variants differ only in how they gather or combine the
 * per-item results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.requirements;
using library.requirements.item;
using library.requirements.item.requirementsItem;
using state.items;
using state.reject;
using ui.x.prop;

namespace state.checker {
  public static partial class ReqChecker {
    /// <summary>
    /// Returns one prop checker per item and drops Hero items, whose checker is null, so the list
    /// can be shorter than requirements.Items.
    /// </summary>
    public static List<Prop<RejectEntry>> CreatePropChecker(Requirements requirements) {
      return Enumerable.ToList(Enumerable.Where(Enumerable.Select(requirements.Items, (item) => {
        return CheckAny<Prop<RejectEntry>>(item, true);
      }), (item) => {
        return !(item == null);
      }));
    }

    /// <summary>
    /// Snapshot counterpart of CreatePropChecker: entries are built from current state, and
    /// rejected entries stay in the list, so callers inspect Rejected themselves.
    /// </summary>
    public static List<RejectEntry> Check(Requirements requirements) {
      return Enumerable.ToList(Enumerable.Where(Enumerable.Select(requirements.Items, (item) => {
        return CheckAny<RejectEntry>(item, false);
      }), (item) => {
        return !(item == null);
      }));
    }

    /// <summary>
    /// Combines the per-item props into one bool prop that is true only when no remaining entry is
    /// Rejected; with no non-Hero items, TrueForAll on the empty list gives true.
    /// </summary>
    public static Prop<bool> CheckOkProp(Requirements requirements) {
      return Ext.Map(AList<RejectEntry>.Of(Enumerable.ToList(Enumerable.Where(Enumerable.Select(requirements.Items, (item) => {
        return CheckAny<Prop<RejectEntry>>(item, true);
      }), (item) => {
        return !(item == null);
      }))), (l) => {
        return l.TrueForAll((r) => {
          return !r.Rejected;
        });
      });
    }

    /// <summary>
    /// Like Check, null entries (Hero type) are skipped rather than counted as rejections.
    /// </summary>
    public static bool CheckOk(Requirements requirements) {
      return Enumerable.All(requirements.Items, CheckSingleOk);
    }

    /// <summary>
    /// A null entry (Hero item) counts as met; otherwise the item passes when its entry is not
    /// Rejected.
    /// </summary>
    public static bool CheckSingleOk(RequirementsItem item) {
      var entry = CheckAny<RejectEntry>(item, false);
      return entry == null || !entry.Rejected;
    }

    public static Prop<RejectEntry> CreateSinglePropChecker(RequirementsItem item) {
      return CheckAny<Prop<RejectEntry>>(item, true);
    }

    public static RejectEntry CreateSingleInstantPropChecker(RequirementsItem item) {
      return CheckAny<RejectEntry>(item, false);
    }

    /// <summary>
    /// T must be Prop&lt;RejectEntry&gt; when autoProp is true and RejectEntry when it is false;
    /// the (T)(object) casts in the checkers throw InvalidCastException on any other pairing.
    /// Unknown type tags throw, with required.Type as the parameter name.
    /// </summary>
    private static T CheckAny<T>(RequirementsItem required, bool autoProp) {
      switch (required.GetRequirementsItemType()) {
        case RequirementsItemType.Resource: return CheckResource<T>(required as RequirementsItemResource, autoProp);
        case RequirementsItemType.HeroLevel: return CheckHeroLevel<T>(required as RequirementsItemHeroLevel, autoProp);
        case RequirementsItemType.HeroTier: return CheckHeroTier<T>(required as RequirementsItemHeroTier, autoProp);
        // Hero requirements produce no entry; default(T) is null for both allowed T, which callers
        // treat as skip or pass.
        case RequirementsItemType.Hero: return default(T);
        case RequirementsItemType.HeroLevelCount: return CheckLevelCount<T>(required as RequirementsItemHeroLevelCount, autoProp);
        case RequirementsItemType.HeroTierCount: return CheckTierCount<T>(required as RequirementsItemHeroTierCount, autoProp);
        case RequirementsItemType.Collection: return CheckCollection<T>(required as RequirementsItemCollection, autoProp);
        case RequirementsItemType.Refillable: return CheckRefillable<T>(required as RequirementsItemRefillable, autoProp);
        case RequirementsItemType.Mission: return CheckMission<T>(required as RequirementsItemMission, autoProp);
        case RequirementsItemType.Stage: return CheckStage<T>(required as RequirementsItemStage, autoProp);
        case RequirementsItemType.Quest: return CheckQuest<T>(required as RequirementsItemQuest, autoProp);
        default: throw new ArgumentOutOfRangeException(required.Type);
      }
    }

    /// <summary>
    /// The lambda ignores the mapped value and builds the RejectEntry from sItem and the required
    /// amount, so the entry reads the state item itself; the same pattern repeats in the checkers
    /// below with different required fields.
    /// </summary>
    private static T CheckResource<T>(RequirementsItemResource required, bool autoProp) {
      var sItem = GameState.OfTypeId(required.TypeId);
      return autoProp ? (T) (object) (Ext.Map(sItem.NumValue, value => new RejectEntry(sItem, required.Amount))) : (T) (object) (new RejectEntry(sItem, required.Amount));
    }

    private static T CheckRefillable<T>(RequirementsItemRefillable required, bool autoProp) {
      var sItem = GameState.OfTypeId(required.TypeId);
      return autoProp ? (T) (object) (Ext.Map(sItem.NumValue, value => new RejectEntry(sItem, required.Amount))) : (T) (object) (new RejectEntry(sItem, required.Amount));
    }

    /// <summary>
    /// Hero level and tier checks compare against the hero's Level or Tier sub-item rather than the
    /// hero record itself.
    /// </summary>
    private static T CheckHeroLevel<T>(RequirementsItemHeroLevel required, bool autoProp) {
      var sItem = GameState.OfTypeId<SHero>(required.TypeId).Level;
      return autoProp ? (T) (object) (Ext.Map(sItem.NumValue, value => new RejectEntry(sItem, required.Level))) : (T) (object) (new RejectEntry(sItem, required.Level));
    }

    private static T CheckHeroTier<T>(RequirementsItemHeroTier required, bool autoProp) {
      var sItem = GameState.OfTypeId<SHero>(required.TypeId).Tier;
      return autoProp ? (T) (object) (Ext.Map(sItem.NumValue, value => new RejectEntry(sItem, required.Tier))) : (T) (object) (new RejectEntry(sItem, required.Tier));
    }

    private static T CheckCollection<T>(RequirementsItemCollection required, bool autoProp) {
      var sItem = GameState.OfTypeId(required.TypeId);
      return autoProp ? (T) (object) (Ext.Map(sItem.NumValue, value => new RejectEntry(sItem, required.Level))) : (T) (object) (new RejectEntry(sItem, required.Level));
    }

    private static T CheckMission<T>(RequirementsItemMission required, bool autoProp) {
      var sItem = GameState.OfTypeId(required.TypeId);
      return autoProp ? (T) (object) (Ext.Map(sItem.NumValue, value => new RejectEntry(sItem, required.Completed))) : (T) (object) (new RejectEntry(sItem, required.Completed));
    }

    private static T CheckStage<T>(RequirementsItemStage required, bool autoProp) {
      var sItem = GameState.OfTypeId(required.TypeId);
      return autoProp ? (T) (object) (Ext.Map(sItem.NumValue, value => new RejectEntry(sItem, required.Unlocked))) : (T) (object) (new RejectEntry(sItem, required.Unlocked));
    }

    private static T CheckQuest<T>(RequirementsItemQuest required, bool autoProp) {
      var sItem = GameState.OfTypeId(required.TypeId);
      return autoProp ? (T) (object) (Ext.Map(sItem.NumValue, value => new RejectEntry(sItem, required.State))) : (T) (object) (new RejectEntry(sItem, required.State));
    }

    /// <summary>
    /// In prop mode the level props of all heroes are gathered into a list prop, and CheckCount
    /// runs on the whole int list with the required level and count; in instant mode the current
    /// values are read once via Get. Unlike the tier count, fake heroes are included here.
    /// </summary>
    private static T CheckLevelCount<T>(RequirementsItemHeroLevelCount req, bool autoProp) {
      if (autoProp) {
        var list = AList<int>.Of(Enumerable.ToList(Enumerable.Select<SHero, Prop<int>>(GameState.ListAll<SHero>(), (h) => {
          return h.Level.NumValue;
        })));
        return (T) (object) (Ext.Map(list, (l) => {
          return CheckCount(l, req.Level, req.Count);
        }));
      } else {
        var list = Enumerable.ToList(Enumerable.Select(GameState.ListAll<SHero>(), (h) => {
          return h.Level.NumValue.Get();
        }));
        return (T) (object) (CheckCount(list, req.Level, req.Count));
      }
    }

    private static T CheckTierCount<T>(RequirementsItemHeroTierCount req, bool autoProp) {
      if (autoProp) {
        // Heroes flagged IsFake are excluded in both modes, so they never count toward the tier
        // threshold.
        var list = AList<int>.Of(Enumerable.ToList(Enumerable.Select<SHero, Prop<int>>(Enumerable.Where(GameState.ListAll<SHero>(), (h) => {
          return !h.IsFake;
        }), (h) => {
          return h.Tier.NumValue;
        })));
        return (T) (object) (Ext.Map(list, (l) => {
          return CheckCount(l, req.Tier, req.Count);
        }));
      } else {
        var list = Enumerable.ToList(Enumerable.Select(Enumerable.Where(GameState.ListAll<SHero>(), (h) => {
          return !h.IsFake;
        }), (h) => {
          return h.Tier.NumValue.Get();
        }));
        return (T) (object) (CheckCount(list, req.Tier, req.Count));
      }
    }
  }
}
