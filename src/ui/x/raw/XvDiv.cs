/*
 * Stacks block children in a vertical column, with _padY between neighbours and _padT / _padB
 * inside the ends. Fixed-height children are measured first. The column height is then resolved
 * from Height, and children whose height is Parent share the space left over equally. ProcessY
 * positions every block child before recursing into any of them, then places floating children by
 * anchor.
 */
using ui.q.helpers;
using ui.q.types;
using ui.x.core;
using ui.x.pool;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw {
public class XvDiv : XObj {
	readonly			double						_padY;

	public XvDiv (Prop<bool> show, U width, U height,
		double padL, double padR, double padT, double padB,
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, double padY, string id) :
	base (show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, false) {
		_padY = padY;
	}
	
	public XvDiv (U width, U height,
		double padL, double padR, double padT, double padB,
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, double padY, string id) :
	base (width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, false) {
		_padY = padY;
	}
	
	public override int GetComponentType () { return XType.None; }

	protected override	double	ProcessHeight (double parentHeight) {
		var	nBlockNormalChildren = 0;
		var	nBlockParentChildren = 0;
		var	blockNormalChildrenHeight = 0.0;
		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			if (child.Height.IsParent) nBlockParentChildren++;
			else {
				nBlockNormalChildren++;
				// A parent height of 0 measures the child at its own height.
				blockNormalChildrenHeight += ProcessHeightFor(child, 0);
			}
		}

		var	blockChildrenCount = nBlockNormalChildren + nBlockParentChildren;
		// Three children with a _padY of 8 give 16 of gaps.
		var	yPad = blockChildrenCount == 0 ? 0.0 : this._padY * (blockChildrenCount - 1);
		// A content height counts only the fixed-height children, so any Parent-height children
		// end up with a height of 0.
		if (Height.IsContent) 	this._realH = this._padT + this._padB + blockNormalChildrenHeight + yPad;
		else if (Height.IsParent)	this._realH = parentHeight;
		else if (Height.IsNumeric)	this._realH = (double) Height;
		else if (Height.IsDefault)	this._realH = DefaultHeight();

		if (nBlockParentChildren > 0) {
			// With _realH 400, pads of 20, gaps of 16, fixed children of 164 and two Parent
			// children, each gets (400 - 40 - 16 - 164) / 2 = 90.
			var	childH = (this._realH - this._padT - this._padB - yPad - blockNormalChildrenHeight) / nBlockParentChildren;
			for (var i = 0; i < BChildren.Count; i++) {
				var	child = BChildren[i];
				if (!Active(child)) continue;
				if (!child.Height.IsParent) continue;
				ProcessHeightFor(child, childH);
			}
		}

		for (var i = 0; i < FChildren.Count; i++) {
			var	child = FChildren[i];
			if (!Active(child)) continue;
			ProcessHeightFor(child, this._realH);
		}
		
		return this._realH;
	}

	protected override	void	ProcessY () {
		var	blockChildrenHeight = 0.0;
		var	cYBlockChildren = 0;

		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			blockChildrenHeight += RealH(child); cYBlockChildren++;
		}

		var	yPad = cYBlockChildren == 0 ? 0.0 : this._padY * (cYBlockChildren - 1);
		blockChildrenHeight += yPad;
		// The leftover space is what alignment shifts the stack by.
		var	pad = this._realH - this._padT - this._padB - blockChildrenHeight;

		var	startY = 0.0;
		// Top alignment begins at -_realH / 2 + _padT, so smaller y is higher. Bottom alignment
		// adds the whole leftover, and any other alignment adds half of it.
		if (this._alignment.IsTop)			startY = -this._realH / 2 + this._padT;
		else if (this._alignment.IsBottom)	startY = -this._realH / 2 + this._padT + pad;
		else						startY = -this._realH / 2 + this._padT + pad / 2;

		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (!Active(child)) continue;
			var	childH = RealH(child);
			RealY(child, startY + childH / 2);
			startY += childH + this._padY;
		}

		// Recursion runs in its own pass after every block child has its y.
		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			if (Active(child)) ProcessYFor(child);
		}
		for (var i = 0; i < FChildren.Count; i++) {
			var	child = FChildren[i];
			if (!Active(child)) continue;
			// A top anchor measures Y down from the top edge, and a bottom anchor measures it up
			// from the bottom edge.
			if (child._anchor.IsTop) 		RealY(child, -this._realH / 2 + RealH(child) / 2 + child.Y);
			else if (child._anchor.IsBottom)	RealY(child, +this._realH / 2 - RealH(child) / 2 - child.Y);
			else						RealY(child, child.Y);
			ProcessYFor(child);
		}
	}
}}
