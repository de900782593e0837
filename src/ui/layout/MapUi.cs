/*
 * Builds the two map screens as trees of UI objects. Stage lays out a button per stage over a
 * background image, then adds buttons for promos that are not hidden and one arena entry. Region
 * lays out one stage's available missions, locked missions and stage slots. Both read their lists
 * from GameState once per call, so which items appear is fixed until the screen is built again.
 * Clicks go to MMain for moving between maps and to MWindow for popups, and the region's back
 * button returns to the stage map.
 */
using System.Collections.Generic;
using System.Linq;
using library.promo;
using state;
using state.assetkey;
using state.items;
using state.promo;
using system.localization;
using ui.managers;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.lang;
using tutor.tag;

namespace ui.layout {
    public static class MapUi {
        public static IObj Stage() {
            IObj container;
            List<SStage> stages = GameState.ListAll<SStage>();
            // The background image is kept in container so that the stage, promo and arena buttons
            // below are added into it, while the sliced frame is added after it in the outer div.
            IObj main = X.Div(U.Parent, U.Parent, 0, 0, 96, 160, null, 1, 1, 1)[
                container = X.Img("mission.map.back.stage"),
                X.ImgSliced("mission.map.frame", U.Parent,  
                    U.Parent, 0, 0, 0, 0, null, 1, 1, 1)
            ];
            stages.ForEach(s => {
                // Each stage button sits at its library X/Y and is tagged "stage_" plus the type
                // id so it can be looked up by that tag; its children are the name label, an
                // exclaim marker driven by UnlockMarker and a lock image driven by Chain.
                IObj stageBtn = TagStorage.Tag(X.BtnFixed(s.AssetKey(AssetSize.Normal), 
                    () => {
                        // Unlocked stages open their region map, and locked ones open the restore
                        // window for that stage instead.
                        if (s.IsUnlocked()) {
                           MMain.RegionMap(s.TypeId);
                        } else {
                           MWindow.RestoreMap(s);
                        }                                
                    }, null, null, null, s.LibItem.X, s.LibItem.Y, 1, 1, null, true), "stage_" + s.TypeId)
                [
                    X.DivFixed(200, 40, Anchor.MiddleBottom, 0, -40)
                    [Txt.MapText(s.Name())],
                    X.ImgFixed("ui.marker.exclaim", s.UnlockMarker, null, null, 0, 0, 0, 0, Anchor.RightTop),
                    X.ImgFixed("mission.marker.stagelock", s.Chain)
                ];
                // Completion is checked once while building, so a stage completed later shows no
                // check until Stage is called again.
                if (s.IsCompleted()) {
                    stageBtn.Add(X.ImgFixed("mission.marker.check", null, null, 0, 0, 0, 0, Anchor.RightBottom));
                }
                container.Add(stageBtn);
            });
            // Promos typed "hidden" are skipped; each other promo gets an event button at its
            // library position, shown per promo.Show, that opens the promo and carries its map
            // icon and a timer strip bound to promo.Timer.
            foreach (PromoState promo in GameState.ListPromos().Where(p => p.LibItem.PromoType != "hidden")) {
                TemporaryPromoEvent lib = promo.LibItem;
                container.Add(X.BtnFixed("ui.frame.event", promo.Show, () => promo.ShowPromo(),
                    null, null, null, lib.Position.X, lib.Position.Y, 1, 2, null, false)[
                    X.Img(lib.MapIconAssetKey, 0, -1),
                    X.ImgSlicedFixed("mission.slot.timer", 148, null, 30, 0, 0, 4, null, 0, 64, 1, 1, 1)[
                        Txt.AhoyAccent(promo.Timer)]
                ]);
            }
            container.Add(X.BtnFixed("ui.pvp.mapicon", () => {
                // A player at level 14 gets the unavailable notice, and level 15 or higher reaches
                // the arena.
                if (GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get() < 15) {
                    MWindow.Notify(L.Wnd.Title.Arena, L.Wnd.Arena.Unavailable);
                } else if (GameState.ArenaState.TournamentExpired()) {
                    // An expired tournament is refreshed through RpcLock.ArenaGet, with
                    // MWindow.Arena passed as the callback; otherwise the window opens directly.
                    RpcLock.ArenaGet(MWindow.Arena);
                } else {
                    MWindow.Arena();
                }
            }, null, null, null, 0, 0, 1, 1, null, true)[
                X.DivFixed(200, 40, Anchor.MiddleBottom, 0, -40)[Txt.MapText(L.Wnd.Title.Arena)],
                X.ImgFixed("ui.marker.exclaim", GameState.ArenaState.RewardMarker, null, null, 0, 0, 0, 0, Anchor.RightTop),
                X.BtnFixed("ui.marker.info", () => MWindow.Tooltip(L.Wnd.Arena.Info, 0),
                    null, null, Anchor.LeftTop, -6, -6, 1, 1, null, false)
            ]);
            // The outer div is returned, not container, so the caller gets the frame as well as
            // the map.
            return main;
        }
        
        public static IObj Region(int stageId) {
            // A mission that is neither available nor locked falls in neither list and is not
            // drawn.
            List<SMission> missions = GameState.ListAll<SMission>().Where(
                m => m.LibItem.StageId == stageId && m.IsAvailable()).ToList();
            List<SMission> lockedMissions = GameState.ListAll<SMission>().Where(
                m => m.LibItem.StageId == stageId && m.IsLocked()).ToList();
            // Only slots with Difficulty above 1 are drawn; a slot at difficulty 1 is left out.
            List<SStageSlot> slots = GameState.ListAll<SStageSlot>().Where(
                s => s.LibItem.StageId == stageId && s.Difficulty.Get() > 1).ToList();
            SStage stage = GameState.OfTypeId<SStage>(stageId);
            IObj region = X.Div(U.Parent, U.Parent, 0, 0, 96, 160, null, 1, 1, 1)[
                X.Img(stage.GetRegionBack())[
                    X.Div(null, null, 0, 0, 0, 0, null, 1, 1, 1)[missions.Select((SMission m) =>
                        {
                            string name = m.AssetKey(AssetSize.Normal);
                            double x = m.LibItem.X;
                            double y = m.LibItem.Y;
                            // Mission buttons are tagged "mission_icon_" plus the type id and open
                            // the mission preview; the check mark depends on NumValue being
                            // exactly 1 when the screen is built, so 0 or 2 hide it.
                            return TagStorage.Tag(X.BtnFixed(name, () => MWindow.MissionPreview(m), null, null, null, x, y, 1, 1, null, true), "mission_icon_" + m.TypeId) [
                                X.DivFixed(200, 40, Anchor.Middle, 0, -60)[Txt.MapText(m.Name())],
                                X.ImgFixed("mission.marker.check", Ext.Bool(m.NumValue.Get() == 1), null, null, 0, 0, 0, 0,
                                    Anchor.RightBottom, null, 0, 0, 1, 1, 0, 1) // bottom of icon
                            ];
                        }).ToArray()],
                    X.Div(null, null, 0, 0, 0, 0, null, 1, 1, 1)[lockedMissions.Select(m =>
                        {
                            double tapX = m.LibItem.X;
                            double tapY = m.LibItem.Y;
                            // Locked missions use a plain image, not a button, so tapping them
                            // does nothing.
                            IImg img = X.ImgFixed(m.AssetKey(AssetSize.Normal), null,
                                null, 0, 0, 0, 0, null, null,
                                0, 0, 1, 1, 0);
                            IObj holder = X.DivFixed(null, null, null, tapX, tapY)[img,
                                X.DivFixed(200, 40, Anchor.Middle, 0, -60)[Txt.MapText(m.Name())],
                                X.ImgFixed("ui.lock.small")];
                            // The opacity is set through the kept img reference after the holder
                            // is built, dimming only the icon and leaving the name and lock at
                            // full opacity.
                            img.Opacity = 0.5;
                            return holder;
                        }).ToArray()],

                    X.Div(null, null, 0, 0, 0, 0, null, 1, 1, 1)[slots.Select((SStageSlot s) =>
                        {
                            double slotX = s.LibItem.X;
                            double slotY = s.LibItem.Y;
                            // Two buttons overlap at the slot position and SecondsToRefill picks
                            // one: at -1 the normal button shows; at 30 the half-opacity one shows
                            // with a timer reading TimeFormat.Format(30). Both open the same slot
                            // preview.
                            return X.DivFixed(null, null, null, slotX, slotY)[
                                X.Btn(s.AssetKey(AssetSize.Normal), s.SecondsToRefill.Map((int v) => v < 0),
                                    () => MWindow.SlotPreview(s, false)),
                                X.Btn(s.AssetKey(AssetSize.Normal), s.SecondsToRefill.Map((int v) => v >= 0),
                                    () => MWindow.SlotPreview(s, false), null, null, 0, 0, 0, 0, null, 0.5),
                                X.ImgSliced("mission.slot.timer", s.SecondsToRefill.Map((int v) => v >= 0),
                                    148, null, 30, 0, 0, 4, null, 2)[
                                    Txt.AhoyAccent(s.SecondsToRefill.Map((int v) => L.Fixed(TimeFormat.Format(v))))],
                                X.DivFixed(200, 40, Anchor.Middle, 0, -60)[Txt.MapText(s.Name())]
                            ];
                        }).ToArray()]],
                X.ImgSliced("mission.map.frame", U.Parent,  
                    U.Parent, 0, 0, 0, 0, null, 1, 1, 1), 
                X.BtnFixed("ui.nav.map", MMain.StageMap, null, null, null, stage.LibItem.BackBtnCoords.X,
                    stage.LibItem.BackBtnCoords.Y, 1, 2, null, true)
            ];
            return region;
        }

    }
}
