/*
 * Shows the five skill slots of a PvP battle as plain images whose radial shade is set by values
 * pushed in through UpdateSkillNode rather than by a tick. Each non-null slot gets a SkillUpdater
 * when GetPane builds it, and updates for skills without one are ignored.
 */
using coregame.engine.skill;
using System.Collections.Generic;
using System.Linq;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.lang;
using UnityEngine.Events;
namespace ui.layout.core
{
    public class PvpFooter
    {
        private readonly List<Skill> _skills;
        private readonly List<SkillUpdater> _skillUpdaters = new List<SkillUpdater>();
        
        public PvpFooter (List<Skill> skills)
        {
            _skills = new List<Skill>();
            for (var i = 0; i < 5; i++)
                _skills.Add(skills.Count > i ? skills[i] : null);
        }
        
        private IObj SkillNode (Skill skill)
        {
            if (skill == null)
                return SkillFrame.Normal(null, null);
            var updater = new SkillUpdater (skill);
            _skillUpdaters.Add(updater);
            return X.Img ("ui.frame.ability", 0, 2) [
                X.Img (skill.GetAssetKey(), 0, -1) [
                    updater.filler = X.ImgFilledRadial ("ui.shade.black50", 100, 100)
                ]
            ];
        }
        
        public IObj GetPane()
        {
            return X.Div (U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 100000) [
                X.ImgSlicedFixed ("ui.marginal.footer.back", U.Parent, null, 0, 0, 0, 0, Anchor.MiddleBottom, 0, 0) [
                    X.HDiv (U.Parent, U.Parent, 0, 0, 0, 0, 22) [_skills.Select (SkillNode).ToArray()]
                ]
            ];
        }
        
        public void UpdateSkillNode (Skill skill, int value)
        {
            var updater = _skillUpdaters.FirstOrDefault (u => u.Skill == skill);
            if (updater != null)
                updater.Update (value);
        }

        private class SkillUpdater
        {
            public readonly Skill Skill;
            public IImg filler;
            private int _oldVal;
            private bool _dead;

            public SkillUpdater (Skill skill)
            {
                Skill = skill;
            }
            
            public void Update (int value)
            {
                // A negative value marks the skill dead for good: the slot is fully shaded, gets
                // the dead image, and ignores every later update.
                if (_dead)
                    return;
                if (value < 0)
                {
                    _dead = true;
                    filler.FillPercent = 1;
                    filler.Add (X.Img ("coregame.dead"));
                    return;
                }
                // The glow animation is added only when the value drops from positive to zero;
                // since _oldVal starts at 0, a first update of 0 adds none.
                if (_oldVal > 0 && value == 0)
                    filler.Add (X.AniFixed ("ani.skillglow", new AniConfig (12f, AniMode.SingleLoop, 0)));
                var val = Skill.Cap - value;
                if (val < 0)
                    val = 0;
                // With cap 4, a value of 1 gives 3 / 4 = 0.75; values above cap clamp to a fill of
                // 0.
                filler.FillPercent = (val * 1.0) / Skill.Cap;
                _oldVal = value;
            }
        }
    }
}
