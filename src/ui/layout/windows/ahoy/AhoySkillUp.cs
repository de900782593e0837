/*
 * Builds the skill level-up window on AhoyUpgrade. The tape shows the skill's new level, each
 * parameter of that level becomes a row with its name and value, and Share uses the hero-level
 * posting.
 */
using System.Collections.Generic;
using state;
using state.items;
using system.fb;
using system.localization;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
    public class AhoySkillUp : AhoyUpgrade {
        private readonly SSkill _skill;

        public AhoySkillUp(SSkill skill) {
            _skill = skill;
        }

        protected override L Title() {
            return L.Wnd.Title.Ahoy.Skillup;
        }

        protected override IObj TapeValue() {
            return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[new IObj[] {
                Txt.AhoyYellow(L.Wnd.Level.Full),
                Txt.AhoyYellow(_skill.NumValue.CastToT())
            }];
        }

        protected override List<Triplet<state.items.Item, L, L>> NowAvailable() {
            int level = _skill.NumValue.Get();
            // Looks up the library level entry whose Level equals the skill's current numeric
            // value, and the code expects that entry to exist.
            var eff = _skill.LibItem.Levels.Find(l => l.Level == level).Params;

            var result = new List<Triplet<state.items.Item, L, L>>();
            for (var i = 0; i < eff.Count; i++) {
                var value = eff[i];
                // Parameters are numbered from 1, so with three params index 0, 1, 2 gives names
                // and values for parameters 1, 2, 3. Every row uses the skill itself as the frame
                // item.
                result.Add(new Triplet<state.items.Item, L, L>(
                    _skill,
                    L.Skill.Param.Name(_skill.TypeId, i + 1),
                    L.Skill.Param.Value(_skill.TypeId, i + 1, value)
                ));
            }

            return result;
        }

        protected override void ShareAction() {
            Share.Posting.HeroLevel(GetType().Name);
        }
    }
}
