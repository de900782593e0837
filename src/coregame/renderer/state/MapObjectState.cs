/*
 * Base renderer state for a map object and the factory for the type-specific subclasses. Of
 * chooses the subclass from the object's type. Show creates a tiled frame at z 400 and calls
 * ShowContent to fill it, Update refreshes state when its chain runs, and Hide removes the frame.
 * Subclasses fill the shared Frame and Content fields and use AddAttr for number badges. The base
 * class also manages a speech bubble driven by the object's bubble mod.
 */
using coregame.engine;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.mapobject.mod;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using coregame.renderer.state.mods;
using state.items;
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace coregame.renderer.state
{
    public class MapObjectState
    {
        protected readonly MapObject MapObject;

        protected IObj Content;
        protected IObj Frame;

        /// <summary>
        /// Holds the bubble object and whether the user closed it. Once the user closes it, no
        /// bubble appears again for this state.
        /// </summary>
        ModBubble _bubble = new ModBubble();

        protected MapObjectState(MapObject mapObject)
        {
            MapObject = mapObject;
        }

        /// <summary>
        /// Trap, Box and Collectable share TrapState, and Potion, MissionItem and Npc use this base
        /// class. Only teleports use stage. Unknown types throw ArgumentOutOfRangeException.
        /// </summary>
        public static MapObjectState Of(MapObject mapObject, SStage stage)
        {
            switch (mapObject.GetMapObjectType())
            {
                case MapObjectType.Hero:
                case MapObjectType.Monster:
                case MapObjectType.Boss:
                    return new CharacterState(mapObject);
                case MapObjectType.Trap:
                case MapObjectType.Box:
                case MapObjectType.Collectable:
                    return new TrapState(mapObject);
                case MapObjectType.Chest:
                    return new ChestState(mapObject);
                case MapObjectType.Barrel:
                    return new BarrelState(mapObject);
                case MapObjectType.Potion:
                case MapObjectType.MissionItem:
                case MapObjectType.Npc:
                    return new MapObjectState(mapObject);
                case MapObjectType.Teleport:
                    return new TeleportState(mapObject, stage);
                case MapObjectType.Fountain:
                    return new FountainState(mapObject);
                case MapObjectType.Net:
                    return new NetState(mapObject);
                case MapObjectType.Fighter:
                    return new FighterState(mapObject);
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public IObj GetRoot() => Frame;
        public virtual Chainable Show(IObj root, Tile tile)
        {
            // Characters and NPCs supply their own frame asset. Everything else uses the metal
            // frame.
            string keyFrame = MapObject is Character person ? person.AssetKeyFrame : MapObject is Npc npc ? npc.AssetKeyFrame : "ui.frame.metal";
            Frame = C.ImgTiled(keyFrame, tile.X, tile.Y, 400);
            var subActionAni = Ext.Then(M.Create(root, Frame), ShowContent());
            if (Conf.ShowTypeId)
                subActionAni = Ext.Then(subActionAni, M.Create(Frame, C.TypeIdText(MapObject.TypeId + "  " + MapObject.Id, 800)));
            return subActionAni;
        }

        protected virtual Chainable ShowContent()
        {
            // Base content is the StaticItem asset at z 600. Potions also get a health badge
            // showing their value.
            var staticItem = (StaticItem)MapObject;
            Content = C.ImgTiled(staticItem.AssetKey, 0, 0, 600);
            var subActionAni = M.Create(Frame, Content);

            if (MapObject is Potion potion)
            {
                var ap = potion.Value;
                // This AVar is not stored anywhere, so the potion's badge keeps the value it had
                // when shown.
                subActionAni.Then(AddAttr("coregame.attribute.health", Anchor.RightBottom, ap, new AVar<int>(ap)));
            }

            return subActionAni;
        }

        public virtual Chainable Hide()
        {
            // Runs when the chain reaches this step. Frame must already exist from Show.
            return M.Lambda(() =>
            {
                Frame.Destroy();
            });
        }

        public virtual Chainable Update()
        {
            // The bubble refresh runs inside a lambda, so it happens in step with the rest of the
            // chain rather than when Update is called.
            return Ext.Fork(M.Empty(), M.Lambda(
                () =>
                {
                    UpdateBubbleState(MapObject.Mods.Bubble);
                }));
        }

        /// <summary>
        /// Creates a badge image anchored to a corner of the frame. It sets value to curValue
        /// first, then creates the text from value.
        /// </summary>
        protected Chainable AddAttr(string baseAssetKey, Anchor anchor, int curValue, AVar<int> value)
        {
            var baseImg = C.ImgAnchored(baseAssetKey, anchor, Z.CharacterAttrBase);

            value.Set(curValue);

            var amountText = C.AttrText(value.CastToT(), Z.CharacterAttrValue);
            var subActionAni = Ext.Then(M.Create(Frame, baseImg), M.Create(baseImg, amountText));
            return subActionAni;
        }

        /// <summary>
        /// Creates the bubble when the mod appears and destroys it when the mod is gone. While a
        /// bubble is shown, a new text key does not replace it.
        /// </summary>
        void UpdateBubbleState(MBubble newState)
        {
            if (_bubble.ClosedByUser)
                return;

            if (newState == null && _bubble._obj != null)
            {
                _bubble._obj.Destroy();
                _bubble._obj = null;
            }
            else if (newState != null && _bubble._obj == null)
            {
                // For frames left of the screen origin the bubble uses a left-middle anchor.
                // Otherwise it uses a right-middle anchor and passes -1 in place of 1, and the
                // text is wrapped in a div that also gets -1, so the two cancel for the text.
                _bubble._obj = Frame.ScreenX < 0 ? X.BtnSlicedFixed("ui.area.bubble", CloseBubble, Anchor.LeftMiddle, Conf.TileSize, 0, U.Content, U.Content, 24, 12, 12, 12, null, 1, 1, 1, 1400,
                    children: Txt.Accent(L.OfKey(newState.TextKey))) :
                X.BtnSlicedFixed("ui.area.bubble", CloseBubble, Anchor.RightMiddle, Conf.TileSize, 0, U.Content, U.Content, 24, 12, 12, 12, null, -1, 1, 1, 1400,
                    children: X.Div(U.Content, U.Content, 0, 0, 0, 0, null, -1, 1, 1,
                        children: Txt.Accent(L.OfKey(newState.TextKey))));
                Frame.Add(_bubble._obj);
            }
        }
        /// <summary>
        /// Button callback. It sets ClosedByUser, which makes UpdateBubbleState return early from
        /// then on.
        /// </summary>
        void CloseBubble()
        {
            if (_bubble._obj != null)
            {
                _bubble._obj.Destroy();
                _bubble._obj = null;
                _bubble.ClosedByUser = true;
            }
        }
    }

    namespace mods
    {
        public class ModBubble
        {
            public IObj _obj;
            public bool ClosedByUser;
        }
    }
}
