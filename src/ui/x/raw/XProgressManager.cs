/*
 * Lays out a bar of three block children, left cap, middle and right cap, and sizes them from a
 * 0..1 Prop value. The bar always takes its parent's width. The filled length fills the left cap
 * first, then stretches the middle, then fills the right cap. ProcessX then packs the three
 * children side by side from the left edge.
 */
using ui.q.types;
using ui.x.core;
using ui.x.iface;
using ui.x.pool;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw {
public class XProgressManager : XObj {
	readonly			Prop<double>				_value;
	
	public XProgressManager (Prop<double> value, U width, U height,
		double padL, double padR, double padT, double padB,
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, string id) :
	base (width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, Anchor.LeftMiddle, id, false) {
		_value = value;
	}

	public override int GetComponentType () { return XType.None; }

	protected override	double	ProcessWidth (double parentValue) {
		// The casts below need exactly three children: child 0 must implement IImg and child 2
		// must be an XImg.
		system.Assert.True(BChildren.Count == 3, "_blockChildren.Count == 3");
		// Passing 0 as the parent width measures the caps at their own widths.
		var	left = ProcessWidthFor(BChildren[0], 0);
		var	right = ProcessWidthFor(BChildren[2], 0);

		_realW = parentValue;
		var	value = _value.Get() * _realW;
		if (value < 0) value = 0;
		if (value > _realW) value = _realW;
		// With _realW = 200, caps of 20 each and a value of 0.95, the filled length is 190, the
		// left fill is 1, the middle is capped at 160, and the right fill is (190 - 180) / 20 =
		// 0.5.
		var	leftRef = (IImg) BChildren[0]; leftRef.FillPercent = value > left ? 1 : value / left;
		var	middleValue = value - left;
		if (middleValue > _realW - left - right) middleValue = _realW - left - right;
		if (middleValue < 0) middleValue = 0;
		var	middle = BChildren[1];
		ProcessWidthFor(middle, middleValue);
		var	rightValue =  value - (_realW - right);
		if (rightValue < 0) rightValue = 0;
		if (rightValue > right) rightValue = right;
		var	rightRef = (XImg) BChildren[2]; rightRef.FillPercent = rightValue / right;
			
		return this._realW;
	}

	/// <summary>
	/// Each child is centred at the running left edge plus half its width, so the right cap sits
	/// directly after the middle's current width.
	/// </summary>
	protected override	void	ProcessX () {
		var	currX = -_realW / 2;
		for (var i = 0; i < BChildren.Count; i++) {
			var	child = BChildren[i];
			var	w = RealW(child);
			RealX(child, currX + w / 2);
			currX += w;
		}
	}
}}
