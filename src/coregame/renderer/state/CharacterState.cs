/*
 * Renders heroes, monsters and bosses together with their attribute badges. ShowContent builds the
 * portrait and the enchant overlay, plus armor, health and attack badges whose texts come from
 * AVar fields. Update reads the character's values when the chain is built, and its lambda later
 * stores them in those AVars, so the badges change without being rebuilt. ShowContent must run
 * before Update, HealHeartAni or AnimateSwords, because they use the objects it creates.
 */
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.renderer.maneuver;
using ui.q.types;
using ui.resolution;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace coregame.renderer.state
{
    public class CharacterState : MapObjectState
    {
        IObj _boost;
        CharacterEffect _currentEffect = CharacterEffect.None;

        IObj _heart;
        IObj _sword1, _sword2;

        /// <summary>
        /// Values handed to the badges created in ShowContent. Update changes these values instead
        /// of recreating the badges.
        /// </summary>
        AVar<int> _armor = new AVar<int>(0);
        AVar<int> _attack = new AVar<int>(0);
        AVar<int> _health = new AVar<int>(0);
        AVar<bool> _enchanted = new AVar<bool>(false);
        /// <summary>
        /// Asset key of the armor badge image. Update switches it between the regular and the gold
        /// armor key.
        /// </summary>
        AVar<string> _armorKey = new AVar<string>(default(string));

        public CharacterState(MapObject mapObject) : base(mapObject)
        {
        }
        protected override Chainable ShowContent()
        {
            var character = ((Character)MapObject);

            // Heroes stack a hat and two sword layers over the back image at child z 1 to 3. Other
            // characters use their own asset.
            Content = MapObject is Hero ?
                C.ImgTiled("coregame.player.back", 0, 0, 600,
                children: new IObj[] { X.Img("coregame.player.hat", 0, 1), _sword1 = X.Img("coregame.player.sword1", 0, 2), _sword2 = X.Img("coregame.player.sword2", 0, 3) }) :
                C.ImgTiled(character.AssetKeyCharacter, 0, 0, 600);

            // The overlay's div receives _enchanted, which Update sets from the monster's
            // enchanted state.
            Content.Add(X.Div(_enchanted, null, null, 0, 0, 0, 0, null, 1, 1, 1,
                children: C.AniInfinite("ani.shaman.effect", Conf.DefaultFps, 0, 0, 1401)
            ));
            _heart = C.ImgAnchored("coregame.attribute.health", Anchor.RightBottom, Z.CharacterAttrBase);
            _health.Set(character.Health);
            // Set before AddArmor, which builds the armor image from _armorKey.
            _armorKey.Set("coregame.attribute.armor");

            var amountText = C.AttrText(_health.CastToT(), Z.CharacterAttrValue);
            // Order of steps: portrait, armor badge, heart with health text, attack badge at right
            // top, then the status icon.
            var subActionAni = Ext.Then(Ext.Then(Ext.Then(Ext.Then(
                    M.Create(Frame, Content),
                    AddArmor(Anchor.LeftBottom, character.Armor, _armor)),
                    Ext.Then(
                        M.Create(Frame, _heart),
                        M.Create(_heart, amountText))),
                    AddAttr("coregame.attribute.attack", Anchor.RightTop, character.Damage, _attack)),
                    SetEffect(character.Effect));
            return subActionAni;
        }

        protected Chainable AddArmor(Anchor anchor, int curValue, AVar<int> value)
        {
            // The armor badge is placed at the fixed offset -50, 50 with its image key taken from
            // _armorKey.
            var armor = X.ImgFixed(_armorKey, null, null, 0, 0, 0, 0, null, null, -50, 50, 1, 1, 0, Z.CharacterAttrBase);

            value.Set(curValue);
            var amountText = C.AttrText(value.CastToT(), Z.CharacterAttrValue);
            var subActionAni = Ext.Then(M.Create(Frame, armor), M.Create(armor, amountText));
            return subActionAni;
        }
        public override Chainable Update()
        {
            var character = ((Character)MapObject);
            int attribArmor = character.Armor;
            int attribAttack = character.Damage;

            int attribHealth = character.Health;
            bool attribGoldArmor = character.GoldArmor;
            // Only monsters can show the enchant overlay. Heroes and bosses that are not monsters
            // get false.
            bool attribEnchanted = MapObject is Monster _monster && _monster.IsEnchanted();

            // Values are read now but applied only when the chain reaches the lambda, after
            // base.Update's bubble refresh. The status icon swap follows that step.
            return Ext.Then(base.Update(), Ext.Then(M.Lambda(
                () =>
                {
                    _armor.Set(attribArmor);
                    _attack.Set(attribAttack);
                    _health.Set(attribHealth);
                    _enchanted.Set(attribEnchanted);
                    _armorKey.Set(attribGoldArmor ? "coregame.attribute.goldarmor" : "coregame.attribute.armor");
                }), SetEffect(character.Effect)));
        }

        public Chainable HealHeartAni() => M.Scale(_heart, 1, 2, 0.5, Easing.Sine);

        /// <summary>
        /// The sword layers are created only for heroes. Both swords scale to 1.2 in parallel for
        /// the attack duration.
        /// </summary>
        public Chainable AnimateSwords() => Ext.Fork(Ext.Fork(M.Empty(), M.Scale(_sword1, 1, 1.2, Conf.Duration.Attack)), M.Scale(_sword2, 1, 1.2, Conf.Duration.Attack));


        /// <summary>
        /// Returns an empty chain when the effect is unchanged. Otherwise it destroys the old icon
        /// and creates the new one. _currentEffect is updated when the chain is built, not when it
        /// runs.
        /// </summary>
        Chainable SetEffect(CharacterEffect effect)
        {
            var result = M.Empty();
            if (effect != _currentEffect)
            {
                if (_currentEffect != CharacterEffect.None)
                {
                    var hideStatusAni = _boost;
                    result.Then(M.Destroy(hideStatusAni));
                }

                if (effect != CharacterEffect.None)
                {
                    if (effect == CharacterEffect.Stun)
                    {
                        _boost = C.ImgAnchored("coregame.attribute.stun", Anchor.LeftTop, Z.CharacterAttrBase);
                    }
                    if (effect == CharacterEffect.Fire)
                    {
                        _boost = C.ImgAnchored("coregame.attribute.burn", Anchor.LeftTop, Z.CharacterAttrBase);
                    }
                    if (effect == CharacterEffect.Armor)
                    {
                        _boost = C.ImgAnchored("coregame.attribute.armor", Anchor.LeftTop, Z.CharacterAttrBase);
                    }

                    var showStatusAni = M.Create(Frame, _boost);
                    result.Then(showStatusAni);
                }

                _currentEffect = effect;
            }

            return result;
        }
    }
}
