/*
 * Tracks one scroll axis as a committed position plus a live touch delta, which is folded into the
 * position on release. Calc clamps the total to the range the content allows for the chosen
 * alignment and returns the resulting offset.
 */
using UnityEngine;

namespace ui.x.support
{
    public class ScrollProcessor
    {
        private bool _touched;
        private double _scrollPos;
        private double _touchOrigin;
        private double _dTouch;
        private int _alignment;

        public void OnTouch(double value)
        {
            _touched = true;
            _touchOrigin = value;
        }

        public void OnMove(double value)
        {
            // The delta is measured from the touch origin, not from the previous move.
            _dTouch = value - _touchOrigin;
        }

        public void OnRelease()
        {
            _touched = false;
            _scrollPos += _dTouch;
            _dTouch = 0;
        }

        public void SetAlignment(int value)
        {
            _alignment = value;
        }

        public void SetDesiredValue(double value, double paneSize)
        {
            // This centres value in the pane: for value 300 and pane 200, the position is -200.
            _scrollPos = paneSize / 2 - value;
        }

        public double Calc(double paneSize, double contentSize)
        {
            var maxScrollDelta = contentSize - paneSize;
            if (maxScrollDelta < 0) maxScrollDelta = 0;

            var sp = _scrollPos + _dTouch;
            double scrollPos;

            // For content 500 and pane 300, the limit is 200. Negative alignment allows -200..0,
            // positive allows 0..200, and zero allows -100..100.
            if (_alignment < 0) scrollPos = Clamp(-maxScrollDelta, 0, sp);
            else if (_alignment > 0) scrollPos = Clamp(0, maxScrollDelta, sp);
            else scrollPos = Clamp(-maxScrollDelta / 2, maxScrollDelta / 2, sp);

            // While touched, the clamped value is not stored, so an overshoot stays in the delta.
            // It is clamped on the first Calc after release.
            if (!_touched) _scrollPos = scrollPos;

            // For content 500, pane 300 and negative alignment, the result is 100 plus a value in
            // -200..0, which gives -100..100.
            if (_alignment < 0) return (contentSize - paneSize) / 2 + scrollPos;
            else if (_alignment > 0) return (paneSize - contentSize) / 2 + scrollPos;

            return scrollPos;
        }

        private double Clamp(double left, double right, double value)
        {
            return value < left ? left : value > right ? right : value;
        }
    }
}
