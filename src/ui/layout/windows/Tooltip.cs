/*
 * A popup that shows one localized text, centered and wrapped, inside a sliced background placed
 * at the vertical position given at construction.
 */
using system.localization;
using ui.x;
using ui.x.iface;
using ui.x.support;

namespace ui.layout.windows
{
    public class Tooltip : Popup
    {
        private readonly L _text;
        /// <summary>
        /// Passed to the background builder as its vertical position argument, next to a horizontal
        /// position fixed at zero.
        /// </summary>
        private readonly double _targetY;

        public Tooltip(L text, double targetY) : base(true, false)
        {
            _text = text;
            _targetY = targetY;
        }

        protected override IObj MakeContent()
        {
            // The sliced background sizes to its text; the text wraps at 400 units.
            return X.ImgSlicedFixed(
                "ui.area.popup", U.Content ?? U.Parent, U.Content, 12, 12, 12, 12, null, 0, _targetY, 1, 1, 1)[
                Txt.AccentMultilineCenter(_text, 400)
            ];
        }

        protected override bool Fade() => false;
    }
}
