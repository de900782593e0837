/*
 * A Button subclass that shrinks and grows on press, plays a sound on press, passes drag motion to
 * up to two ScrollProcessor objects, and keeps shared lists used for custom hit testing. SetXBtn
 * adds the button to a static list, and Init's tick handler steps every listed button's scale
 * toward its target each tick. A press moves the button from idle to pressed. Dragging farther
 * than 50 units cancels the click, and releasing while still pressed calls the XBtn handler. Clear
 * removes the button from both static lists.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using system.sound;
using ui.x.raw;
using ui.x.core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ui.x.support
{
    public class SButton : Button,
        IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        /// <summary>
        /// Each call subscribes one more handler to the ticker, so every extra call makes each
        /// button step once more per tick.
        /// </summary>
        public static void Init() => scene.Ticker.OnTick += () =>
        {
            for (var i = 0; i < Reg.Count; i++)
                Reg[i].Tick();
        };

        /// <summary>
        /// SetXBtn adds an entry on every call and Clear removes one, so the two calls are meant to
        /// be paired.
        /// </summary>
        private static readonly List<SButton> Reg = new List<SButton>();
        private static readonly List<XObj> RaycastTargets = new List<XObj>();

        private XBtn _xBtn;
        private bool _animate;
        private bool _offSound;
        /// <summary>
        /// The values are 0 for idle, 1 for pressed and still able to click, and 2 for pressed but
        /// dragged too far to click.
        /// </summary>
        private int _state;
        private Vector2 _lastPos;
        private double _dragDistance;
        private ScrollProcessor _x, _y;
        private XObj _raycastTarget;
        /// <summary>
        /// Scale is kept in thousandths: 1000 is 1.0 and 1120 is 1.12.
        /// </summary>
        private int _scale = 1000, _targetScale = 1000;

        public void SetXBtn(XBtn btn, bool animate, bool offSound)
        {
            _xBtn = btn;
            _animate = animate;
            _offSound = offSound;

            if (_animate)
            {
                _scale = 1000;
                _targetScale = 1000;
                _state = 0;
                btn.ScaleX = 1;
                btn.ScaleY = 1;
            }

            Reg.Add(this);
        }

        public void SetScroll(ScrollProcessor x, ScrollProcessor y)
        {
            _x = x;
            _y = y;
        }

        public void SetRaycastTarget(XObj target)
        {
            _raycastTarget = target;
            RaycastTargets.Add(target);
        }

        [CanBeNull]
        public static XObj Raycast(double x0, double y0)
        {
            // The current best z is passed to each target, and any result other than -1 replaces
            // the best, so the last target that accepts the hit wins.
            var maxZ = -1;
            XObj result = null;

            foreach (var t in RaycastTargets)
            {
                var z = t.TryRaycast(x0, y0, maxZ);
                if (z != -1)
                {
                    maxZ = z;
                    result = t;
                }
            }

            return result;
        }

        public void Clear()
        {
            _xBtn = null;
            _x = null;
            _y = null;
            Reg.Remove(this);
            RaycastTargets.Remove(_raycastTarget);
        }

        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            // Y is negated so the scroll axis runs opposite to screen y.
            if (_x != null) _x.OnTouch(eventData.position.x);
            if (_y != null) _y.OnTouch(-eventData.position.y);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (_x != null) _x.OnMove(eventData.position.x);
            if (_y != null) _y.OnMove(-eventData.position.y);

            if (_state == 1)
            {
                // Distance is summed along the path, not measured from the start, so 30 units out
                // and 30 back gives 60, which cancels the click.
                _dragDistance += Vector2.Distance(_lastPos, eventData.position);
                _lastPos = eventData.position;
                if (_dragDistance > 50)
                {
                    _state = 2;
                    _targetScale = 1000;
                }
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (_x != null) _x.OnRelease();
            if (_y != null) _y.OnRelease();
        }

        private void Tick()
        {
            // Scale moves 60 per tick, so 1000 to 1120 takes two ticks (1060, then 1120). It lands
            // exactly because 120 is a multiple of 60.
            if (_xBtn != null && _scale != _targetScale)
            {
                _scale += _scale < _targetScale ? 60 : -60;
                _xBtn.ScaleX = _scale * 0.001;
                _xBtn.ScaleY = _scale * 0.001;
            }  
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            // A press that arrives while the button is not idle is ignored.
            if (_state != 0) return;

            _state = 1;
            _lastPos = eventData.position;
            _dragDistance = 0;

            if (_xBtn != null)
            {
                if (_offSound)
                    Audio.BtnOff();
                else
                    Audio.BtnOn();
            }

            if (_animate)
                _targetScale = 1120;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            // A drag that reached state 2 skips the handler, and in that case OnDrag has already
            // reset the target scale.
            if (_state == 1 && _xBtn != null)
            {
                _xBtn.InvokeHandler();
                _targetScale = 1000;
            }
            _state = 0;
        }
    }
}
