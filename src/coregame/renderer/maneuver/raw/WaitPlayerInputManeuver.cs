/*
 * Polls once per Execute for a single player action, passes it to the handler, and finishes right
 * after. Sources are checked in a fixed order: a pending skill in the shared wrapper, auto mode,
 * the up, down, left and right keys, TestJostick.CurrentInput, and finally the manual-complete
 * flag. The first match wins, so at most one input is delivered per call. If nothing matches, it
 * returns false and tries again on the next Execute.
 */
using System;
using coregame.engine.input;
using coregame.engine.skill;
using ui.layout.core;
using ui.x.prop;
using UnityEngine;
using utils.lang;

namespace coregame.renderer.maneuver.raw
{
    public class WaitPlayerInputManeuver : Maneuver
    {
        private readonly Wrapper<Skill> _skill;
        private readonly Wrapper<bool> _manualComplete;
        private readonly AVar<bool> _auto;
        private readonly Action<PlayerInput> _handler;

        private bool _hasTouch;
        private Vector2 _touchOrigin;

        public WaitPlayerInputManeuver(
            Wrapper<Skill> skill,
            Wrapper<bool> manualComplete,
            AVar<bool> auto,
            Action<PlayerInput> handler)
        {
            _skill = skill;
            _manualComplete = manualComplete;
            _auto = auto;
            _handler = handler;
        }

        protected override bool Execute()
        {
            if (_skill.Value != null)
            {
                var type = _skill.Value.GetSkillType();
                // The skill is cleared before the switch so it is used only once. A type with no
                // case here is dropped, and checking carries on to the later sources in the same
                // call.
                _skill.Value = null;

                switch (type)
                {
                    case SkillType.Kidd:
                        _handler(PlayerInput.Kidd);
                        return true;
                    case SkillType.Heal:
                        _handler(PlayerInput.Health);
                        return true;
                    case SkillType.Napalm:
                        _handler(PlayerInput.Napalm);
                        return true;
                    case SkillType.Barrel:
                        _handler(PlayerInput.Barrel);
                        return true;
                    case SkillType.Armor:
                        _handler(PlayerInput.Armor);
                        return true;
                    case SkillType.Ram:
                        _handler(PlayerInput.Ram);
                        return true;
                    case SkillType.Sniper:
                        _handler(PlayerInput.Sniper);
                        return true;
                    case SkillType.Tripleshot:
                        _handler(PlayerInput.Tripleshot);
                        return true;
                    case SkillType.Shaman:
                        _handler(PlayerInput.Shaman);
                        return true;
                    case SkillType.Doctor:
                        _handler(PlayerInput.Doctor);
                        return true;
                    case SkillType.Axe:
                        _handler(PlayerInput.Axe);
                        return true;
                    case SkillType.Lightning:
                        _handler(PlayerInput.Lightning);
                        return true;
                }
            }

            // Auto is checked on every call, so while it is on, the handler gets Auto each time
            // this maneuver runs.
            if (_auto.Get())
            {
                _handler(PlayerInput.Auto);
                return true;
            }

            // Input.GetKey reports a held key, so a key kept down counts again on the next
            // instance of this maneuver.
            if (Input.GetKey("up"))
            {
                _handler(PlayerInput.Up);
                return true;
            }

            if (Input.GetKey("down"))
            {
                _handler(PlayerInput.Down);
                return true;
            }

            if (Input.GetKey("left"))
            {
                _handler(PlayerInput.Left);
                return true;
            }

            if (Input.GetKey("right"))
            {
                _handler(PlayerInput.Right);
                return true;
            }

            // The joystick input is passed through as it stands; it is not cleared here.
            if (TestJostick.CurrentInput != null)
            {
                _handler(TestJostick.CurrentInput);
                return true;
            }

            // The manual-complete flag is only read here, not reset.
            if (_manualComplete.Value)
            {
                _handler(PlayerInput.Complete);
                return true;
            }

            return false;
        }
    }
}
