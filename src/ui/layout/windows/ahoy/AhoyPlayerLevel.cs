/*
 * Shows the player level-up window. The tape pairs the level label with the level resource's tiny
 * icon and its number. The content lists the bonuses granted at the new level in a scrolling dark
 * area above OK and Share buttons. It only fills in the Title, TapeValue and AhoyContent hooks of
 * Ahoy.
 */
using System.Linq;
using state;
using state.assetkey;
using state.items;
using state.utils;
using system.fb;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
    public class AhoyPlayerLevel : Ahoy {
        protected override L Title() {
            return L.Wnd.Title.Ahoy.Player.Levelup;
        }

        protected override IObj TapeValue() {
            SResource level = GameState.OfTypeId<SResource>(PermanentId.IdPlayerLevel);
            return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[new IObj[] {
                Txt.AhoyYellow(L.Wnd.Level.Full),
                X.Img(level.AssetKey(AssetSize.Tiny)),
                Txt.AhoyYellow(level.NumValue.CastToT())
            }];
        }

        protected override IObj AhoyContent() {
            // Bonuses for the current player level come as pairs of type id and amount, and each
            // id is replaced by its SBonus state object so the frame can show it. Movement speed
            // and attack speed bonuses are dropped. The query is deferred and only runs when
            // ToArray builds the rows below.
            var bonus = PlayerLevelsInfo.GetBonusesForLevel(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get())
                .Select(b => new Pair<SBonus, double>(GameState.OfTypeId<SBonus>(b.First), b.Second))
                .Where(b =>
                    b.First.LibItem.TypeId != PermanentId.BonusMovementSpeed &&
                    b.First.LibItem.TypeId != PermanentId.BonusAttackSpeed
                );

            // Each row puts the bonus icon and name on the left and, after a fill spacer, its
            // formatted value on the right. Share uses the team level posting rather than the
            // common share.
            return X.VDiv(U.Parent, null, 12, 12, 0, 12, 12)[new IObj[] {
                Txt.AhoyAccent(L.Wnd.Ahoy.Playerlevel),
                Area.Dark(null, 284)[new IObj[] {
                    ((IObj) X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop))[new IObj[] {
                        X.VDiv(U.Parent, null, 0, 0, 0, 0, 12)[
                            bonus.Select(el => X.HDiv(U.Parent)[new IObj[] {
                                Frame.SmallWithTooltip(el.First),
                                WinBlock.Spacer(12),
                                Txt.AhoyAccent(L.Item.Name(el.First.TypeId)),
                                WinBlock.FillSpacer(),
                                Txt.AhoyAccent(L.Item.Bonus.Value(el.First.TypeId, el.Second))
                            }]).ToArray()
                        ]
                    }]
                }],
                X.HDiv(null, null, 0, 0, 0, 0, 12)[new IObj[] {
                    Btn.AlwaysGreen(L.Btn.Ok, () => MWindow.Pop(), 168),
                    Btn.AlwaysBlue(L.Btn.Share, () => Share.Posting.TeamLevel(GetType().Name), 168)
                }]
            }];
        }
    }
}
