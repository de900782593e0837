/*
 * Arranges block children in a horizontal row, with _padX between neighbours and _padL / _padR
 * inside the edges. In ProcessWidth, fixed-width children are measured first. The row width is
 * then resolved from Width, and children whose width is Parent split the space left over equally.
 * ProcessX shifts the row by its alignment and places floating children by anchor.
 */
using ui.q.helpers;
using ui.q.types;
using ui.x.core;
using ui.x.pool;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw {
public class XhDiv : XObj {
	readonly			double						_padX;
	
	public XhDiv (Prop<bool> show, U width, U height,
		double padL, double padR, double padT, double padB,
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, double padX, string id) :
	base (show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, false) {
		_padX = padX;
	}
	
	public XhDiv (U width, U height,
		double padL, double padR, double padT, double padB,
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, double padX, string id) :
	base (width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, false) {
		_padX = padX;
	}

	public override	int	GetComponentType () { return XType.None; }

	protected override	double	ProcessWidth (double parentWidth) {
		var	nBlockNormalChildren = 0;
		var	nBlockParentChildren = 0;
		var	blockNormalChildrenWidth = 0.0;
		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			if (child.Width.IsParent) nBlockParentChildren++;
			else {
				nBlockNormalChildren++;
				// Passing 0 as the parent width measures these children at their own widths.
				blockNormalChildrenWidth += ProcessWidthFor(child, 0);
			}
		}

		var	blockChildrenCount = nBlockNormalChildren + nBlockParentChildren;
		// Gaps are counted between the children, not at the ends: 3 children with a _padX of 5
		// give 10.
		var	xPad = blockChildrenCount == 0 ? 0.0 : this._padX * (blockChildrenCount - 1);
		// A content width counts only the fixed-width children, so any Parent-width children get a
		// width of 0 in that case.
		if (Width.IsContent) 	this._realW = this._padL + this._padR + blockNormalChildrenWidth + xPad;
		else if (Width.IsParent)	this._realW = parentWidth;
		else if (Width.IsNumeric)	this._realW = (double) Width;
		else if (Width.IsDefault)	this._realW = DefaultWidth();

		if (nBlockParentChildren > 0) {
			// With _realW 300, pads of 10 and 10, a gap total of 10, fixed children of 100 and two
			// Parent children, each Parent child gets (300 - 20 - 10 - 100) / 2 = 85.
			var	childW = (this._realW - this._padL - this._padR - xPad - blockNormalChildrenWidth) / nBlockParentChildren;
			for (var i = 0; i < BChildren.Count; i++) {
				var	child = BChildren[i];
				if (!Active(child)) continue;
				if (!child.Width.IsParent) continue;
				ProcessWidthFor(child, childW);
			}
		}

		for (var i = 0; i < FChildren.Count; i++) {
			var	child = FChildren[i];
			ProcessWidthFor(child, this._realW);
		}

		return this._realW;
	}

	protected override	void	ProcessX () {
		var	blockChildrenWidth = 0.0;
		var	cXBlockChildren = 0;

		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			blockChildrenWidth += RealW(child); cXBlockChildren++;
		}

		var	xPad = cXBlockChildren == 0 ? 0.0 : this._padX * (cXBlockChildren - 1);
		blockChildrenWidth += xPad;
		// pad is the leftover space inside the padding, and alignment distributes it.
		var	pad = this._realW - this._padL - this._padR - blockChildrenWidth;

		var	startX = 0.0;
		// startX is the left edge of the first child. With _realW 300, _padL 10 and a pad of 80, a
		// centred row starts at -150 + 10 + 40 = -100.
		if (this._alignment.IsLeft)			startX = -this._realW / 2 + this._padL;
		else if (this._alignment.IsRight)	startX = -this._realW / 2 + this._padL + pad;
		else						startX = -this._realW / 2 + this._padL + pad / 2;

		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			var	childW = RealW(child);
			RealX(child, startX + childW / 2);
			startX += childW + this._padX;
			ProcessXFor(child);
		}

		for (var i = 0; i < FChildren.Count; i++) {
			var	child = FChildren[i];
			if (!Active(child)) continue;
			// Floating children are placed by their own anchor, independently of the row.
			if (child._anchor.IsLeft) 		RealX(child, -this._realW / 2 + RealW(child) / 2 + child.X);
			else if (child._anchor.IsRight)	RealX(child, +this._realW / 2 - RealW(child) / 2 - child.X);
			else						RealX(child, child.X);
			ProcessXFor(child);
		}
	}
}}
