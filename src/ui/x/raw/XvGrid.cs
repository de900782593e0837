/*
 * Lays out active block children in a grid of fixed cells, _childW x _childH, filled column by
 * column: each column takes _nRows children before the next one starts. Content sizing counts the
 * columns needed and the rows of the tallest column. Alignment spreads the horizontal leftover
 * over the whole grid, and the vertical leftover separately for each column. Every active child,
 * floating ones included, is sized against the cell size.
 */
using Math = System.Math;
using ui.q.helpers;
using ui.q.types;
using ui.x.core;
using ui.x.support;

namespace ui.x.raw {
public class XvGrid : XObj {
	readonly			int					_nRows;
	readonly			double				_padX;
	readonly			double				_padY;
	readonly			double				_childW;
	readonly			double				_childH;

	public XvGrid (U width, U height,
		double padL, double padR, double padT, double padB,
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment,
		int nRows, double padX, double padY, double childW, double childH, string id) :
	base (width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, false) {
		this._nRows = nRows;
		this._padX = padX;
		this._padY = padY;
		this._childW = childW;
		this._childH = childH;
	}

	protected override	double	ProcessWidth (double parentWidth) {
		if (Width.IsContent) {
			var	nChildren = 0;
			for (var i = 0; i < BChildren.Count; i++) {
				var	child = BChildren[i];
				if (!Active(child)) continue;
				nChildren++;
			}
			// This is ceiling division: 7 children in 3 rows need 3 columns.
			var	nCols = (nChildren + this._nRows - 1) / this._nRows;
			// With 3 columns, _childW 50, _padX 5 and pads of 10, the width is 150 + 10 + 20 =
			// 180.
			var	pad = nCols == 0 ? this._padL + this._padR : this._padL + this._padR + (nCols - 1) * this._padX;
			this._realW = nCols * this._childW + pad;
		}
		else if (Width.IsParent)	this._realW = parentWidth;
		else if (Width.IsNumeric)	this._realW = (double) Width;
		else if (Width.IsDefault)	this._realW = DefaultWidth();

		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			ProcessWidthFor(child, this._childW);
		}

		for (var i = 0; i < FChildren.Count; i++) {
			var	child = FChildren[i];
			if (!Active(child)) continue;
			ProcessWidthFor(child, this._childW);
		}

		return this._realW;
	}

	protected override	double	ProcessHeight (double parentHeight) {
		if (Height.IsContent) {
			var	nChildren = 0;
			for (var i = 0; i < BChildren.Count; i++) {
				var	child = BChildren[i];
				if (!Active(child)) continue;
				nChildren++;
			}
			// The first column is always the tallest, so the row count is capped at _nRows.
			if (nChildren > this._nRows) nChildren = this._nRows;
			var	pad = nChildren == 0 ? this._padT + this._padB : this._padT + this._padB + (nChildren- 1) * this._padY;
			this._realH = nChildren * this._childH + pad;
		}
		else if (Height.IsParent)	this._realH = parentHeight;
		else if (Height.IsNumeric)	this._realH = (double) Height;
		else if (Height.IsDefault)	this._realH = DefaultHeight();

		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			ProcessHeightFor(child, this._childH);
		}

		for (var i = 0; i < FChildren.Count; i++) {
			var	child = FChildren[i];
			if (!Active(child)) continue;
			ProcessHeightFor(child, this._childH);
		}

		return this._realH;
	}

	protected override	void	ProcessX () {
		var	nChildren = 0;
		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			nChildren++;
		}
		var	xBlockIndex = 0;
		
		var	xUsed = (nChildren + this._nRows - 1) / this._nRows;
		var	xPad = xUsed == 0 ? 0 : (xUsed - 1) * this._padX;
		// xPad0 is the horizontal space left over across the whole grid.
		var	xPad0 = this._realW - this._padL - this._padR - xUsed * this._childW - xPad;
		
		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			// The column comes from the active-child index: index 4 with 3 rows lands in column 1.
			var	xBlock = xBlockIndex / this._nRows;
			var	x0 = -this._realW / 2 + this._padL + this._childW / 2 + xBlock * (this._childW + this._padX);
			if (this._alignment.IsLeft) 		RealX(child, x0);
			else if (this._alignment.IsRight)	RealX(child, x0 + xPad0);
			else 						RealX(child, x0 + xPad0 / 2);
			ProcessXFor(child);
			xBlockIndex++;
		}

		for (var i = 0; i < FChildren.Count; i++) {
			var	child = FChildren[i];
			if (!Active(child)) continue;
			if (child._anchor.IsLeft) 		RealX(child, -this._realW / 2 + RealW(child) / 2 + child.X);
			else if (child._anchor.IsRight)	RealX(child, +this._realW / 2 - RealW(child) / 2 - child.X);
			else						RealX(child, child.X);
			ProcessXFor(child);
		}
	}

	protected override	void	ProcessY () {
		var	nChildren = 0;
		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			nChildren++;
		}
		var	yBlockIndex = 0;
		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			
			// For the last, partial column, nActualRows shrinks: with 7 children and 3 rows, index
			// 6 starts a column of min(3, 1) = 1 row, so that column is aligned on its own height.
			var	firstInColumn = yBlockIndex / this._nRows * this._nRows;
			var	nActualRows = Math.Min(this._nRows, nChildren - firstInColumn);
			// Despite its name, xTaken is the row position within the column.
			var	xTaken = yBlockIndex - firstInColumn;
			var	yPad = nActualRows == 0 ? 0 : (nActualRows - 1) * this._padY;
			var	yPad0 = this._realH - this._padT - this._padB - nActualRows * this._childH - yPad;

			var	y0 = -this._realH / 2 + this._padT + this._childH / 2 + xTaken * (this._childH + this._padY);
			if (this._alignment.IsTop) 			RealY(child, y0);
			else if (this._alignment.IsBottom) 	RealY(child, y0 + yPad0);
			else 							RealY(child, y0 + yPad0 / 2);
			ProcessYFor(child);
			yBlockIndex++;
		}

		for (var i = 0; i < FChildren.Count; i++) {
			var	child = FChildren[i];
			if (!Active(child)) continue;
			if (child._anchor.IsTop) 			RealY(child, -this._realH / 2 + RealH(child) / 2 + child.Y);
			else if (child._anchor.IsBottom)	RealY(child, +this._realH / 2 - RealH(child) / 2 - child.Y);
			else							RealY(child, child.Y);
			ProcessYFor(child);
		}
	}
}}
