/*
 * Holds reward entries as (type id, amount) pairs and asks the renderer to show them. Config-built
 * rewards expand each amount into repeated ids. The list-built form is flagged PvP and shows one
 * id per pair.
 */
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.tile;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.engine.mapobject
{
    public class Rewards
    {
        private bool _pvpMode = false;
        private readonly List<Pair<int, int>> _rewards = new List<Pair<int, int>>();

        public Rewards(JSONNode config)
        {
            foreach (var n in config.AsArray)
                _rewards.Add(new Pair<int, int>(n["typeId"].AsInt, n["amount"].AsInt));
        }

        public Rewards(List<Pair<int, int>> rewards)
        {
            _rewards = rewards;
            _pvpMode = true;
        }

        public Chainable ShowRewards(Tile location, Context ctx)
        {
            var rewards = new List<int>();
            if (_pvpMode)
            {
                foreach (var reward in _rewards)
                    rewards.Add(reward.First);
            }
            else
            {
                foreach (var reward in _rewards)
                {
                    // Ids 3, 1 and 16 appear once whatever the amount; other ids repeat amount
                    // times. For example, (5, 3) gives 5, 5, 5, and (3, 100) gives just 3.
                    if (reward.First == 3 || reward.First == 1 || reward.First == 16)
                    {
                        rewards.Add(reward.First);
                        continue;
                    }

                    for (var i = 0; i < reward.Second; i++)
                        rewards.Add(reward.First);
                }
            }

            // With nothing to show, the renderer's empty chain is returned.
            return rewards.Count > 0 ? ctx.Renderer.ShowReward(rewards, location, _pvpMode) : ctx.Renderer.Empty();
        }
    }
}
