/*
 * Builds the congratulation window shown for a new ship. The window has a title, a yellow tape
 * text, and a column holding the ship preview with its name, a scrolling row of the collection's
 * current bonuses, and OK and Share buttons. The three methods override hooks of Ahoy, which
 * builds the window from them.
 */
using System.Linq;
using system.fb;
using system.localization;
using tutor.tag;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
    public class AhoyNewShip : Ahoy {
        protected override L Title() {
            return L.Wnd.Title.Congratulation;
        }

        protected override IObj TapeValue() {
            return Txt.AhoyYellow(L.Wnd.Ahoy.Ship.New);
        }

        protected override IObj AhoyContent() {
            // The ship level is the numeric value of the state item with id IdShip. It picks both
            // the preview image and the name label, so level 3 loads "village.preview.x3".
            int lvl = state.GameState.OfTypeId(state.PermanentId.IdShip).NumValue.Get();

            // Each current bonus pair becomes a small column with the item frame above its value
            // text, laid out in a row inside a dark scroll area 114 high. OK pops the window, and
            // Share passes this class name.
            return X.VDiv(U.Parent, null, 12, 12, 6, 12)[new IObj[] {
                ((IObj) X.Img("village.preview.x" + lvl))[new IObj[] {
                    ((IObj) X.ImgFixed("ui.area.button", null, null, 0, 0, 0, 0, Anchor.MiddleBottom, null, 0, -14))[new IObj[] {
                        Txt.SmallerLight(L.Item.Ship.Name(lvl))
                    }]
                }],
                WinBlock.Spacer(24),
                ((IObj) X.Img("ui.wnd.reward.tape", 0, 10))[new IObj[] {
                    Txt.AhoyYellow(L.Wnd.Collection.Bonuses.Current)
                }],
                WinBlock.Spacer(12),
                Area.Dark(null, 114)[new IObj[] {
                    ((IObj) X.ScrollBox(U.Parent, U.Content, Anchor.LeftMiddle))[new IObj[] {
                        X.HDiv(null, null, 0, 0, 0, 0, 20)[
                            state.items.SCollection.CurrentBonuses().Select(b => X.VDiv()[new IObj[] {
                                Frame.SmallWithTooltip(b.First),
                                Txt.AhoyNormal(L.Item.Bonus.Value(b.First.TypeId, b.Second))
                            }]).ToArray()
                        ]
                    }]
                }],
                WinBlock.Spacer(12),
                X.HDiv(null, null, 0, 0, 0, 0, 12)[new IObj[] {
                    Btn.AlwaysGreen(L.Btn.Ok, () => MWindow.Pop(), 168).Tag("ok"),
                    Btn.AlwaysBlue(L.Btn.Share, () => Share.CommonShare(GetType().Name), 168)
                }]
            }];
        }
    }
}
