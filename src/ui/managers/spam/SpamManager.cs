/*
 * Chooses unrequested windows to show whenever MWindow's popup stack is empty. Start queues the
 * one-time windows whose state says they are due, opens the promo pass and hooks MWindow.InitSpam,
 * whose tick handler calls Next. Each Next call runs one queued window in order, and once the list
 * is empty it picks at most one promo for the pass. Stop drops queued windows and closes the pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using state;
using state.promo;
using system.storage;

namespace ui.managers.spam
{
    
    public static class SpamManager
    {
        //One time windows
        private static readonly List<Action> Queue1 = new List<Action>();
        /// <summary>
        /// True means the promo pass is over; starting true keeps Next idle until Start.
        /// </summary>
        private static bool _queue2Done = true;

        public static void Start()
        {
            _queue2Done = false;
            if (GameState.DailyBonusState.CanFarm.Get())
            {
                Queue1.Add(MWindow.DailyBonus);
            }

            if (GameState.ArenaState.Reward.Count > 0)
            {
                Queue1.Add(() =>
                {
                    MWindow.ArenaReward(true);
                });
            }
            
            ui.managers.MWindow.InitSpam();
        }

        public static void Stop()
        {
            Queue1.Clear();
            _queue2Done = true;
        }

        public static void Next()
        {
            if (Queue1.Count > 0)
            {
                var action = Queue1[0];
                Queue1.RemoveAt(0);
                action();
            }
            else
            {
                if (_queue2Done) return;

                // A changed set of promo type ids, compared after sorting, restarts the rotation
                // by using -1 as the last priority; the new set is saved either way.
                System.Collections.Generic.List<int> newPromos = GameState.ListPromos().Select(p => p.LibItem.TypeId).OrderBy(p=>p).ToList();
                System.Collections.Generic.List<int> lastPromos = LocalStorage.LastPromos;
                System.Boolean updatePriority = !newPromos.SequenceEqual(lastPromos);
                LocalStorage.LastPromos = newPromos;

                System.Int32 lastPriority = updatePriority ? -1 : LocalStorage.LastPromoPriority;

                System.Collections.Generic.List<state.promo.PromoState> activePromos = GameState.ListPromos()
                    .Where(p => p.IsActive() && p.DailyLimitOk())
                    .OrderBy(p => p.LibItem.Priority)
                    .ToList();

                // When no promo is both active and within its daily limit, the priority is still
                // stored and the pass ends with nothing shown.
                if (activePromos.Count == 0)
                {
                    LocalStorage.LastPromoPriority = lastPriority;
                    _queue2Done = true;
                    return;
                }

                // next promo with higher priority than lastPriority or cycle started from the beginning
                PromoState nextPromo = activePromos
                    .FirstOrDefault(p => p.LibItem.Priority > lastPriority) 
                                       ?? activePromos[0];

                // Example: active priorities 1, 3, 5 with 3 stored picks 5; with 5 stored nothing
                // is higher, so it wraps to 1. The chosen priority is saved for the next pass.
                LocalStorage.LastPromoPriority = nextPromo.LibItem.Priority;
                
                // Closing the pass before ShowPromo means each pass shows one promo at most.
                _queue2Done = true;
                nextPromo.ShowPromo();
            }
        }
    }
}
