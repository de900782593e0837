/*
 * Animates rewards picked up on a map tile and slides a bag icon in and out while rewards are
 * shown. RequireRewards builds one animation chain. Outside PvP, ids 1, 3 and 16 fly from near the
 * tile straight to the bag. Every other reward first appears from a chest, then lines up in a row
 * before flying to the bag. The chain's last step sets the deadline _rTime. Tick reads that
 * deadline every frame to move the bag, and Ready reports whether it has passed.
 */
using System.Collections.Generic;
using UnityEngine;
using coregame.engine.tile;
using ui.q.types;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using coregame.renderer.maneuver;
using state;
using ui.x;
using state.items;
using state.assetkey;
using coregame.engine.mapobject.impl;
using coregame.engine.mapobject;
using ui.resolution;

namespace coregame.renderer
{
    public class RewardController
    {
        /// <summary>
        /// Hidden x offset of the bag image. Tick keeps _bagDx between this value and 0, where 0
        /// means fully shown.
        /// </summary>
        const double BagDefParams = -100;
        readonly IObj _root;
        readonly IObj _pane;
        /// <summary>
        /// Current bag x offset. Tick changes it by 10 per call, so a full slide in or out takes 10
        /// calls.
        /// </summary>
        double _bagDx = BagDefParams;
        private readonly IObj _bag;
        private readonly IObj _bagSpot;

        public RewardController(IObj root, IObj pane)
        {
            _root = root;
            _pane = pane;

            // The spot sits at left-top offset 66, 260. The move steps below aim at the same 66,
            // 260 from the screen edges, so flying rewards end on the bag.
            _bagSpot = X.DivFixed(0, 0, Anchor.LeftTop, 66, 260, 0, 0, 0, 0, 1,
                children: _bag = X.ImgFixed("coregame.bag", null, null, 0, 0, 0, 0, null, null, BagDefParams, 0, 1, 1, 0, C.PaneZ + 2));
            _pane.Add(_bagSpot);
        }

        /// <summary>
        /// Time until which the bag stays shown. The starting value -1 keeps the bag hidden and
        /// Ready true until a reward chain reaches its final step.
        /// </summary>
        double _rTime = -1;
        public void Tick()
        {
            // Once the deadline has passed the bag slides out. Before that it slides in. The
            // clamps stop it at -100 and at 0.
            if (_rTime < Time.time)
            {
                _bagDx -= 10;
                if (_bagDx < BagDefParams)
                    _bagDx = BagDefParams;
            }
            else
            {
                _bagDx += 10;
                if (_bagDx > 0)
                    _bagDx = 0;
            }
            _bag.X = _bagDx;
        }

        public Chainable RequireRewards(List<int> typeIds, Tile location, bool pvpMode)
        {
            Chainable result = M.Empty();

            var goodRewards = new List<int>();

            // Tile coordinates scaled by the tile size and shifted by the root's screen position,
            // so rewards start over the tile that produced them.
            double targetX = Conf.TileSize * location.X + _root.ScreenX;
            double targetY = Conf.TileSize * location.Y + _root.ScreenY;

            foreach (var typeId in typeIds)
            {
                // In PvP mode every reward, basic or not, goes through the chest path.
                if (IsBasicReward(typeId) && !pvpMode)
                {
                    string key = GetRewardAssetKey(typeId);
                    // Each basic reward starts up to 70 units away on each axis, so several of
                    // them don't overlap.
                    double x0 = targetX + UnityEngine.Random.Range(-70, 70);
                    double y0 = targetY + UnityEngine.Random.Range(-70, 70);
                    var img = X.ImgFixed(key, null, null, 0, 0, 0, 0, null, null, x0, y0, 1, 1, 0, C.PaneZ);
                    // Each basic reward forks its own sequence onto result: create, fly to the bag
                    // in MoveAnimSec, destroy, then pulse the bag to 1.6 scale over 0.3 s. The
                    // sequences therefore play side by side.
                    Ext.Fork(result, Ext.Fork(Ext.Then(Ext.Then(M.Create(_pane, img),
                        M.Move(img, -Ui.ScreenWidth / 2 + 66, -Ui.ScreenHeight / 2 + 260, MoveAnimSec)),
                        M.Destroy(img)), M.Scale(_bag, 1, 1.6, duration: 0.3, Easing.Sine)));
                }
                else
                {
                    goodRewards.Add(typeId);
                }
            }

            if (goodRewards.Count > 0)
            {
                double chestX0 = targetX + UnityEngine.Random.Range(-70, 70);
                double chestY0 = targetY + UnityEngine.Random.Range(-70, 70);
                var chestKey = "ani.chest";
                var chest = X.ImgFixed(chestKey, null, null, 0, 0, 0, 0, null, null, chestX0, chestY0, 1, 1, 0, C.PaneZ);
                var chestAni = X.AniFixed(chestKey, new AniConfig(12, AniMode.SingleLoop, 0), null, 0, -100, C.PaneZ);

                // The chest's x goes from chestX0 to 0. Its y goes from chestY0 at v = 0 to -100
                // at v = 1, and the 800v(v-1) term adds a dip of 200 at v = 0.5, which gives an
                // arc. The static chest is then replaced by the animated chest at (0, -100).
                var goodRewardAni = Ext.Then(Ext.Then(Ext.Then(Ext.Then(Ext.Then(
                M.Create(_pane, chest),
                        M.CurveMove(chest, 0.7, (v) => chestX0 * (1 - v), (v) => chestY0 - v * (100 + chestY0) + 800 * v * v - 800 * v)),
                        M.Wait(0.2)),
                        M.Destroy(chest)),
                        M.Create(_pane, chestAni)),
                        M.Wait(0.3));

                for (int i = 0; i < goodRewards.Count; i++)
                {
                    // Rewards are spaced 72 apart and centred. For 3 rewards x0 is -72, 0 and 72.
                    // The index also delays each one's flight by 0.2 s more than the one before.
                    Ext.Fork(goodRewardAni, GoodReward(_pane, goodRewards[i], i * 72 - (goodRewards.Count - 1) * 36, i));
                }
                Ext.Fork(result, goodRewardAni);
            }

            // This is appended after all forks. If every reward was basic the deadline is 1 s
            // away; otherwise it is 2.4 s plus 0.2 s per chest reward, so 3 rewards give 3.0 s.
            Ext.Then(result, M.Lambda(() =>
            {
                _rTime = goodRewards.Count == 0 ? Time.time + 1 : Time.time + 2.4 + goodRewards.Count * 0.2;
            }));

            return result;
        }

        /// <summary>
        /// The item pops up to (x0, -200) in 0.2 s and waits 0.5 s plus 0.2 s per index. It then
        /// flies to the bag in MoveAnimSec, is destroyed, and the bag pulses.
        /// </summary>
        Chainable GoodReward(IObj pane, int typeId, double x0, int ix)
        {
            var img = GetRewardImg(typeId);
            var move2 = Ext.Then(Ext.Then(Ext.Then(Ext.Then(Ext.Then(
                M.Create(pane, img),
                M.Move(img, x0, -200, 0.2)),
                M.Wait(0.5 + ix * 0.2)),
                M.Move(img, -Ui.ScreenWidth / 2 + 66, -Ui.ScreenHeight / 2 + 260, MoveAnimSec)),
                M.Destroy(img)), M.Scale(_bag, 1, 1.6, duration: 0.3, Easing.Sine));
            return move2;
        }

        const double MoveAnimSec = 0.5;
        /// <summary>
        /// Only these three ids have dedicated keys in GetRewardAssetKey and skip the chest outside
        /// PvP.
        /// </summary>
        bool IsBasicReward(int typeId)
        {
            return typeId == 3 || typeId == 16 || typeId == 1;
        }

        string GetRewardAssetKey(int typeId)
        {
            switch (typeId)
            {
                case 3:
                    return "res.gold.header";
                case 16:
                    return "res.xpteam.small";
                case 1:
                    return "res.xp.small";
            }

            // Any other id takes its small asset from the item found through GameState.
            return GameState.OfTypeId(typeId).AssetKey(AssetSize.Small);
        }
        IObj GetRewardImg(int typeId)
        {
            var item = GameState.OfTypeId(typeId);
            // A hero item is layered as back, portrait, stars and frame at child z 1 to 3. Other
            // items get their icon plus the frame.
            if (item is SHeroItem h)
            {
                var img = X.ImgFixed(h.BackAssetKey(AssetSize.Small), null, null, 0, 0, 0, 0, null, null, 0, BagDefParams, 1, 1, 0, C.PaneZ - 1,
                        children: new IObj[] {
                        X.Img(h.AssetKey(AssetSize.Small), 0, 1),
                        X.Img(h.StarsAssetKey(AssetSize.Small), 0, 2),
                        X.Img("ui.frame.small2", 0, 3)
                });
                return img;
            }
            return X.ImgFixed(item.AssetKey(AssetSize.Small), null, null, 0, 0, 0, 0, null, null, 0, BagDefParams, 1, 1, 0, C.PaneZ - 1,
                children: new IObj[] { X.Img("ui.frame.small2", 0, 1) });
        }


        /// <summary>
        /// True once the deadline set by the most recently finished reward chain has passed.
        /// </summary>
        public bool Ready() => Time.time > _rTime;
    }
}
