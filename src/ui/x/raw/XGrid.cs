/*
 * Lays out child objects in a grid of equal cells with a fixed number of columns. Children in
 * BChildren fill cells left to right and top to bottom in list order, and inactive children take
 * no cell. Children in FChildren are also given the cell size, but are placed by their own anchor
 * and offset. Width and height are resolved first, from content, parent, a number or the default.
 * The X and Y passes then position each child relative to the grid's center and run its own
 * processing.
 */
using System;
using ui.q.types;
using ui.x.core;
using ui.x.pool;
using ui.x.support;

namespace ui.x.raw {
    public class XGrid : XObj {
        /// <summary>
        /// Must be positive, because the row count and row start are computed by dividing by it.
        /// </summary>
        private readonly int _nCols;
        
        /// <summary>
        /// Gaps between neighbouring cells, horizontally and vertically.
        /// </summary>
        private readonly double _padX, _padY;
        /// <summary>
        /// Size of every cell; each active child is given this width and height.
        /// </summary>
        private readonly double _childW, _childH;

        public XGrid(U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            Anchor alignment, int nCols, double padX, double padY, double childW, double childH, string id) 
            : base(width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z,
                alignment, id, false) {
            _nCols = nCols;
            _padX = padX;
            _padY = padY;
            _childW = childW;
            _childH = childH;
        }

        public override int GetComponentType() {
            return XType.None;
        }

        protected override double ProcessWidth(double parentWidth) {
            // Content width is as wide as one full row. Example: 5 active children, 3 columns,
            // cell width 40, gap 10, side padding 5 each: n is capped at 3, so the width is 3 × 40
            // + 10 + 2 × 10 = 150.
            if (Width.IsContent) {
                var nElements = 0;
                for (var i = 0; i < BChildren.Count; i++) {
                    var child = BChildren[i];
                    if (Active(child)) nElements++;
                }

                if (nElements > _nCols) {
                    nElements = _nCols;
                }

                // With no active children, only the padding remains.
                var totalW = nElements == 0
                    ? _padL + _padR
                    : _padL + _padR + (nElements - 1) * _padX;
                _realW = nElements * _childW + totalW;
            } else if (Width.IsParent) {
                _realW = parentWidth;
            } else if (Width.IsNumeric) {
                _realW = Width;
            } else if (Width.IsDefault) {
                _realW = DefaultWidth();
            }
            // The children are sized after the grid itself, each with the cell width rather than
            // the grid width.
            for (var i = 0; i < BChildren.Count; i++) {
                var c = BChildren[i];
                if (Active(c)) ProcessWidthFor(c, _childW);
            }
            for (var i = 0; i < FChildren.Count; i++) {
                var c = FChildren[i];
                if (Active(c)) ProcessWidthFor(c, _childW);
            }
            return _realW;
        }

        protected override double ProcessHeight(double parentHeight) {
            if (Height.IsContent) {
                var nElements = 0;
                for (var i = 0; i < BChildren.Count; i++) {
                    var child = BChildren[i];
                    if (Active(child)) nElements++;
                }
                // Ceiling division: 5 children in 3 columns give (5 + 2) / 3 = 2 rows.
                var nRows = (nElements + _nCols - 1) / _nCols;
                var totalH = nRows == 0
                    ? _padT + _padB
                    : _padT + _padB + (nRows - 1) * _padY;
                // Example: 2 rows of height 30, gap 10 and padding 5 each give 60 + 10 + 10 = 80.
                _realH = nRows * _childH + totalH;
            } else if (Height.IsParent) {
                _realH = parentHeight;
            } else if (Height.IsNumeric) {
                _realH = Height;
            } else if (Height.IsDefault) {
                _realH = DefaultHeight();
            }
            for (var i = 0; i < BChildren.Count; i++) {
                var c = BChildren[i];
                if (Active(c)) ProcessHeightFor(c, _childH);
            }
            for (var i = 0; i < FChildren.Count; i++) {
                var c = FChildren[i];
                if (Active(c)) ProcessHeightFor(c, _childH);
            }
            return _realH;
        }

        protected override void ProcessX() {
            var nElements = 0;
            for (var i = 0; i < BChildren.Count; i++) {
                var child = BChildren[i];
                if (Active(child)) nElements++;
            }
            var iCur = 0;
            for (var i = 0; i < BChildren.Count; i++) {
                var c = BChildren[i];
                if (!Active(c)) continue;
                // Compute x of this child
                var row = iCur / _nCols * _nCols;
                // The last row may be short; with 5 items and 3 columns, item 4's row holds min(3,
                // 5 − 3) = 2.
                var nItemsRow = Math.Min(_nCols, nElements - row);
                var iInRow = iCur - row;
                var rowPad = nItemsRow == 0 ? 0 : (nItemsRow - 1) * _padX;
                // Space left in this row, so each row is aligned on its own. Example: width 150
                // and a 2-item row give 150 − 10 − 80 − 10 = 50.
                var freeWidth = _realW - _padL - _padR - (nItemsRow * _childW) - rowPad;
                // Center of the cell when packed against the left padding, with x measured from
                // the grid center. For item 4 that is −75 + 5 + 20 + 50 = 0, so centered alignment
                // puts it at 25 and right alignment at 50.
                var c0 = -_realW / 2.0 + _padL + _childW / 2.0 + iInRow * (_childW + _padX);
                if (_alignment.IsLeft) {
                    RealX(c, c0);
                } else if (_alignment.IsRight) {
                    RealX(c, c0 + freeWidth);
                } else {
                    RealX(c, c0 + freeWidth / 2.0);
                }
                
                ProcessXFor(c);
                iCur++;
            }
            for (var i = 0; i < FChildren.Count; i++) {
                var c = FChildren[i];
                if (!Active(c)) continue;
                // Left-anchored children are offset inward from the left edge by their X,
                // right-anchored ones from the right edge, and the rest sit at X from the center.
                // Example: width 150, child width 40, X 10 and a left anchor give −75 + 20 + 10 =
                // −45.
                if (c._anchor.IsLeft) {
                    RealX(c, -_realW / 2.0 + RealW(c) / 2.0 + c.X);
                } else if (c._anchor.IsRight) {
                    RealX(c, _realW / 2.0 - RealW(c) / 2.0 - c.X);
                } else {
                    RealX(c, c.X);
                }
                ProcessXFor(c);
            }
        }

        protected override void ProcessY() {
            var nElements = 0;
            for (var i = 0; i < BChildren.Count; i++) {
                var child = BChildren[i];
                if (Active(child)) nElements++;
            }
            var iCur = 0;
            // Unlike the X pass, free height is computed once for all rows, so vertical alignment
            // moves the whole block together.
            var rows = (nElements + _nCols - 1) / _nCols;
            var colPad = rows == 0 ? 0 : (rows - 1) * _padY;
            // Example: height 120 with 2 rows of 30, gap 10 and padding 5 each leaves 120 − 10 −
            // 60 − 10 = 40, so centering shifts every row down by 20.
            var freeHeight = _realH - _padT - _padB - rows * _childH - colPad;
            for (var i = 0; i < BChildren.Count; i++) {
                var c = BChildren[i];
                if (!Active(c)) continue;
                var row = iCur / _nCols;
                // The top edge is at −_realH / 2 here, so larger y is further down. Row 1 in the
                // example is at −60 + 5 + 15 + 40 = 0.
                var c0 = -_realH / 2.0 + _padT + _childH / 2.0 + row * (_childH + _padY);
                if (_alignment.IsTop) {
                    RealY(c, c0);
                } else if (_alignment.IsBottom) {
                    RealY(c, c0 + freeHeight);
                } else {
                    RealY(c, c0 + freeHeight / 2.0);
                }
                iCur++;
                ProcessYFor(c);
            }
            for (var i = 0; i < FChildren.Count; i++) {
                var c = FChildren[i];
                if (!Active(c)) continue;
                // Top-anchored children are offset inward from the top edge by their Y,
                // bottom-anchored ones from the bottom edge, and the rest sit at Y from the
                // center.
                if (c._anchor.IsTop) {
                    RealY(c, -_realH / 2.0 + RealH(c) / 2.0 + c.Y);
                } else if (c._anchor.IsBottom) {
                    RealY(c, _realH / 2.0 - RealH(c) / 2.0 - c.Y);
                } else {
                    RealY(c, c.Y);
                }
                ProcessYFor(c);
            }
        }
    }
}
