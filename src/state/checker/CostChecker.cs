/*
 * Checks lists of cost items against the player's current amounts from GameState.OfTypeId, either
 * as one-off values or as props that follow changes.
 */
using System.Collections.Generic;
using System.Linq;
using library.root;
using ui.x.prop;
using state;
using state.items;
using state.reject;

namespace state.checker {
    public static class CostChecker {
        public static List<Prop<RejectEntry>> AsProp(List<CostItem> items) {
            return items.Select(item => CheckCost<Prop<RejectEntry>>(item, true))
                .Where(item => item != null).ToList();
        }

        public static List<RejectEntry> AsValue(List<CostItem> items) {
            return items.Select(item => CheckCost<RejectEntry>(item, false)).Where(item => item != null).ToList();
        }

        /// <summary>
        /// Combines one RejectEntry prop per item and is true only when no entry is rejected. An
        /// empty list gives true.
        /// </summary>
        public static Prop<bool> CheckOkAuto(List<CostItem> items) {
            return AList<RejectEntry>.Of(items.Select(i => CheckCost<Prop<RejectEntry>>(i, true)).ToList())
                .Map(v => v.All(vv => !vv.Rejected));
        }
        
        public static bool CheckOk(List<CostItem> items) {
            // Compares each current amount with Amount directly, without building RejectEntry
            // objects. An empty list gives true.
            return items.TrueForAll(item => GameState.OfTypeId(item.TypeId).NumValue.Get() >= item.Amount);
        }

        /// <summary>
        /// The double cast through object lets one generic method return either a prop or a plain
        /// entry. T must match autoProp, or the cast throws InvalidCastException. In the prop form,
        /// a new entry is built on each value change, and the mapped value itself is not read.
        /// </summary>
        private static T CheckCost<T>(CostItem item, bool autoProp) {
            var sItem = GameState.OfTypeId(item.TypeId);
            return autoProp 
                ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, item.Amount))
                : (T) (object) new RejectEntry(sItem, item.Amount);
        }
    }
}
