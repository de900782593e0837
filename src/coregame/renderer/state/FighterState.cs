/*
 * Renders a PvP fighter the same way CharacterState renders characters, but reads every value from
 * a Fighter cast once in the constructor. Show builds the frame from the fighter's frame key and
 * calls ShowContent, which adds the portrait, enchant overlay, badges and status icon. In Update,
 * armor is base armor plus extra armor, and the gold armor key is used whenever extra armor is
 * positive. All values reach the AVars only when the chain hits its lambda.
 */
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.pvp;
using coregame.renderer.maneuver;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace coregame.renderer.state
{
    public class FighterState : MapObjectState
    {
        IObj _boost;
        CharacterEffect _currentEffect = CharacterEffect.None;

        IObj _heart;

        AVar<int> _armor = new AVar<int>(0);
        AVar<int> _attack = new AVar<int>(0);
        AVar<int> _health = new AVar<int>(0);
        AVar<bool> _enchanted = new AVar<bool>(false);
        AVar<string> _armorKey = new AVar<string>(default(string));

        /// <summary>
        /// Cast once here, so building this state from anything other than a Fighter throws
        /// InvalidCastException.
        /// </summary>
        readonly Fighter _fighter;

        public FighterState(MapObject mapObject) : base(mapObject)
        {
            _fighter = (Fighter)mapObject;
        }

        /// <summary>
        /// Takes the frame key from the fighter. Apart from that it follows the same steps as
        /// MapObjectState.Show, including the optional type id label.
        /// </summary>
        public override Chainable Show(IObj root, Tile tile)
        {
            string keyFrame = _fighter.AssetKeyFrame;
            Frame = C.ImgTiled(keyFrame, tile.X, tile.Y, 400);
            var subActionAni = Ext.Then(M.Create(root, Frame), ShowContent());
            if (Conf.ShowTypeId)
                subActionAni = Ext.Then(subActionAni, M.Create(Frame, C.TypeIdText(MapObject.TypeId + "  " + MapObject.Id, 800)));
            return subActionAni;
        }

        protected override Chainable ShowContent()
        {
            // The enchant overlay is a child of the portrait and receives _enchanted.
            Content = C.ImgTiled(_fighter.AssetKeyCharacter, 0, 0, 600,
            children: X.Div(_enchanted, null, null, 0, 0, 0, 0, null, 1, 1, 1,
                children: C.AniInfinite("ani.shaman.effect", Conf.DefaultFps, 0, 0, 1401)
            ));

            _heart = C.ImgAnchored("coregame.attribute.health", Anchor.RightBottom, Z.CharacterAttrBase);
            _health.Set(_fighter.Health);
            _armorKey.Set("coregame.attribute.armor");

            var amountText = C.AttrText(_health.CastToT(), Z.CharacterAttrValue);
            var subActionAni = Ext.Then(Ext.Then(Ext.Then(Ext.Then(
                    M.Create(Frame, Content),
                    AddArmor(Anchor.LeftBottom, _fighter.Armor, _armor)),
                    Ext.Then(
                        M.Create(Frame, _heart),
                        M.Create(_heart, amountText))),
                    AddAttr("coregame.attribute.attack", Anchor.RightTop, _fighter.Attack, _attack)),
                    SetEffect(_fighter.Effect));
            return subActionAni;
        }

        protected Chainable AddArmor(Anchor anchor, int curValue, AVar<int> value)
        {
            // Same fixed -50, 50 placement as in CharacterState. The image key comes from
            // _armorKey, set in ShowContent and switched by Update.
            var armor = X.ImgFixed(_armorKey, null, null, 0, 0, 0, 0, null, null, -50, 50, 1, 1, 0, Z.CharacterAttrBase);

            value.Set(curValue);

            var amountText = C.AttrText(value.CastToT(), Z.CharacterAttrValue);
            var subActionAni = Ext.Then(M.Create(Frame, armor), M.Create(armor, amountText));
            return subActionAni;
        }

        /// <summary>
        /// Empty chain when the effect is unchanged. Otherwise it removes the previous icon and
        /// adds the new one. The recorded effect changes at build time.
        /// </summary>
        private Chainable SetEffect(CharacterEffect effect)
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

        public Chainable HealHeartAni() => M.Scale(_heart, 1, 2, 0.5, Easing.Sine);

        public override Chainable Update()
        {
            // For example, Armor 2 with ExtraArmor 3 shows 5 on the gold badge, while ExtraArmor 0
            // shows 2 on the regular badge.
            int attribArmor = _fighter.Armor + _fighter.ExtraArmor;
            int attribAttack = _fighter.Attack;

            int attribHealth = _fighter.Health;
            bool attribGoldArmor = _fighter.ExtraArmor > 0;
            bool attribEnchanted = _fighter.EnchantEffect;

            return Ext.Then(base.Update(), Ext.Then(M.Lambda(
                () =>
                {
                    _armor.Set(attribArmor);
                    _attack.Set(attribAttack);
                    _health.Set(attribHealth);
                    _enchanted.Set(attribEnchanted);
                    _armorKey.Set(attribGoldArmor ? "coregame.attribute.goldarmor" : "coregame.attribute.armor");
                }), SetEffect(_fighter.Effect)));
        }
    }
}
