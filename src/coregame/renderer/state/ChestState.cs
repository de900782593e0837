/*
 * Shows a chest like a static item, with a lock overlay that receives _lock. The constructor seeds
 * _lock from the chest's Locked flag. Update's lambda re-reads that flag, replacing the base
 * update, so chests skip the bubble refresh.
 */
using coregame.engine.mapobject.impl;
using coregame.engine.mapobject;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using coregame.renderer.maneuver;

namespace coregame.renderer.state
{
    public class ChestState : MapObjectState
    {
        readonly AVar<bool> _lock = new AVar<bool>(false);

        public ChestState(MapObject mapObject) : base(mapObject)
        {
            _lock.Set(((Chest)mapObject).Locked);
        }

        protected override Chainable ShowContent()
        {
            var lockObj = X.Img("coregame.tile.lock", _lock, 0, Z.CharacterAttrBase);
            return Ext.Then(base.ShowContent(), M.Create(Frame, lockObj));
        }

        public override Chainable Update()
        {
            return M.Lambda(() => _lock.Set(((Chest)MapObject).Locked));
        }
    }
}
