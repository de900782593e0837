/*
 * Clickable image that extends XImg with a click handler, an optional one-shot interceptor and an
 * optional tag. The four constructors differ only in whether the asset key is a property or a
 * string, and whether a show property is given. Each records a flag by comparing the key with one
 * fixed key and stores the handler. On configure it binds to the wrapper's SButton, passes it this
 * instance with the animate and sound flags, registers with the current scroller if any, and
 * creates the tag. On destroy it clears the button.
 */
using System;
using tutor.tag;
using ui.q.types;
using ui.x.iface;
using ui.x.pool;
using ui.x.prop;
using ui.x.support;
using UnityEngine.UI;

namespace ui.x.raw {
    public class XBtn : XImg, IBtn {
        /// <summary>
        /// May be null; InvokeHandler checks for that.
        /// </summary>
        private readonly UnityEngine.Events.UnityAction _handler;
        private readonly bool _animate;
        private readonly bool _offSound;

        private string _tag;
        
        private SButton _btn;
        /// <summary>
        /// One-shot action run before the handler on the next InvokeHandler call.
        /// </summary>
        private Action _interceptor;

        public XBtn(Prop<string> assetKey, Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            Anchor alignment, string id,
            ImageMode mode, UnityEngine.Events.UnityAction handler, bool animate)
            : base(assetKey, show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z,
                alignment, id, mode) {
            // The flag is read from the key's value at construction. Later changes of the key
            // property do not update it.
            _offSound = assetKey.Get() == "ui.btn.dark";
            _handler = handler;
            _animate = animate;
        }
        
        public XBtn(string assetKey, Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            Anchor alignment, string id,
            ImageMode mode, UnityEngine.Events.UnityAction handler, bool animate)
            : base(assetKey, show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z,
                alignment, id, mode) {
            _offSound = assetKey == "ui.btn.dark";
            _handler = handler;
            _animate = animate;
        }
        
        public XBtn(Prop<string> assetKey, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            Anchor alignment, string id,
            ImageMode mode, UnityEngine.Events.UnityAction handler, bool animate)
            : base(assetKey, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle,
                opacity, z,
                alignment, id, mode) {
            _offSound = assetKey.Get() == "ui.btn.dark";            
            _handler = handler;
            _animate = animate;
        }
        
        public XBtn(string assetKey, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            Anchor alignment, string id,
            ImageMode mode, UnityEngine.Events.UnityAction handler, bool animate)
            : base(assetKey, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle,
                opacity, z,
                alignment, id, mode) {
            _offSound = assetKey == "ui.btn.dark";
            _handler = handler;
            _animate = animate;
        }

        public void InvokeHandler() {
            // The interceptor runs before the handler and only once, because it is cleared right
            // after. Either one may be null.
            _interceptor?.Invoke();
            _interceptor = null;
            _handler?.Invoke();
        }

        public override int GetComponentType() {
            return XType.Button;
        }

        protected override void OnConfigure(XWrap wrap) {
            // The XImg image setup runs first, and the button binding is done on top of it.
            base.OnConfigure(wrap);
            
            // CurScroll may be null, in which case no scroller is registered.
            CurScroll?.RegisterScroller(wrap.Btn);

            _btn = wrap.Btn;
            _btn.SetXBtn(this, _animate, _offSound);
            _btn.SetRaycastTarget(this);
            // Transition None turns off the Selectable's built-in visual state transitions, such
            // as color tint or sprite swap.
            _btn.transition = Selectable.Transition.None;

            // A tag set before configuration is applied here. SetTag called afterwards only takes
            // effect on a later OnConfigure.
            if (_tag != null) {
                TagStorage.Create(this, _tag);
            }
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            _btn.Clear();
        }
        
        /// <summary>
        /// Buttons always report themselves as raycast targets, so that clicks reach them.
        /// </summary>
        protected override bool RaycastTarget() {
            return true;
        }

        public void SetTag(string tag) {
            _tag = tag;
        }

        /// <summary>
        /// Replaces any earlier interceptor; only the latest one runs.
        /// </summary>
        public void Intercept(Action interceptor) {
            _interceptor = interceptor;
        }
    }
}
