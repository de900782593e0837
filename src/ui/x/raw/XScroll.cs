/*
 * A container that offsets its block children by two ScrollProcessors, one per axis, which are fed
 * by the wrap's SButton. It sets itself as CurScroll, and XImg and XTxt use that to register their
 * graphics as clippables. After each ApplyProcessing it computes its own rectangle in scaled world
 * units and sets it as the clip rect of every registered graphic. Floating children are placed by
 * anchor, without scroll offsets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ui.q.helpers;
using ui.q.types;
using ui.resolution;
using ui.x.core;
using ui.x.iface;
using ui.x.pool;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw {
public class XScroll : XObj, IScroll {
	readonly ScrollProcessor					_x = new ScrollProcessor();
	readonly ScrollProcessor					_y = new ScrollProcessor();

	public XScroll(U width, U height,
		double padL, double padR, double padT, double padB,
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, string id) :
	base (width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, true) {
		// Alignment is reduced to -1, 1 or 0 per axis: left or top is -1, right or bottom is 1,
		// and anything else is centred.
		_x.SetAlignment(_alignment.IsLeft ? -1 : _alignment.IsRight? 1 : 0);
		_y.SetAlignment(_alignment.IsTop ? -1 : _alignment.IsBottom? 1 : 0);
		this.CurScroll = this;
	}
	
	
	public double ScrollY { set { _y.SetDesiredValue(value, (double) Height); }}

	/// <summary>
	/// Add does not check for duplicates, and Remove removes one entry per call.
	/// </summary>
	List<IClippable>					_cChildren = new List<IClippable>();
	public void RegisterClippable (IClippable clippable) {
		this._cChildren.Add(clippable);
	}
	/// <summary>
	/// The clip is disabled with an empty rect before removal, so the graphic is not left clipped
	/// to this scroll's last rectangle.
	/// </summary>
	public void UnregisterClippable (IClippable clippable) {
		clippable.SetClipRect(new Rect(), false);
		this._cChildren.Remove(clippable);
	}
	
	protected override void OnConfigure(XWrap wrap) {
		RegisterScroller(wrap.Btn);
		wrap.Btn.SetRaycastTarget(this);
		// The wrap image is made fully transparent, so the scroll area takes input without drawing
		// a background.
		wrap.Image.color = new Color(0f, 0f, 0f, 0f);
	}

	protected override void OnDestroy () {
		base.OnDestroy();
		this.Wrap.Btn.Clear();
	}

	public void RegisterScroller (SButton btn) {
		btn.SetScroll(_x, _y);
	}
	
	public override int GetComponentType () { return XType.Scroll; }
	
	/// <summary>
	/// Each active block child's x comes from _x.Calc, given the viewport width and the child
	/// width. A floating child anchored left sits X in from the left edge: with _realW 300, a child
	/// 50 wide and X 10, it lands at -150 + 25 + 10 = -115.
	/// </summary>
	protected override void ProcessX() {
		for (var i = 0; i < BChildren.Count; i++) {
			var child = BChildren[i];
			if (Active(child)) RealX(child, _x.Calc(_realW, RealW(child)));
			ProcessXFor(child);
		}
		for (var i = 0; i < FChildren.Count; i++) {
			var child = FChildren[i];
			if (!Active(child)) continue;
			if (child._anchor.IsLeft) 		RealX(child, -_realW / 2 + RealW(child) / 2 + child.X);
			else if (child._anchor.IsRight)	RealX(child, +_realW / 2 - RealW(child) / 2 - child.X);
			else						RealX(child, child.X);
			ProcessXFor(child);
		}
	}


	/// <summary>
	/// Mirrors ProcessX: a top anchor measures from -_realH / 2, and a bottom anchor from +_realH /
	/// 2.
	/// </summary>
	protected override void ProcessY() {
		for (var i = 0; i < BChildren.Count; i++) {
			var child = BChildren[i];
			if (Active(child)) RealY(child, _y.Calc(_realH, RealH(child)));
			ProcessYFor(child);
		}
		for (var i = 0; i < FChildren.Count; i++) {
			var child = FChildren[i];
			if (!Active(child)) continue;
			if (child._anchor.IsTop) 		RealY(child, -_realH / 2 + RealH(child) / 2 + child.Y);
			else if (child._anchor.IsBottom)	RealY(child, +_realH / 2 - RealH(child) / 2 - child.Y);
			else						RealY(child, child.Y);
			ProcessYFor(child);
		}
	} 

	/// <summary>
	/// base.ApplyProcessing runs first so that WorldMx is current. The rect starts at the
	/// lower-left corner, so a centre of (400, 300) with a size of 200 x 100 at scale 1 gives
	/// Rect(300, 250, 200, 100).
	/// </summary>
	protected override void	ApplyProcessing (Mx world) {
		base.ApplyProcessing(world);

		var	worldPos = WorldMx.GetPosCached(Ui._scale);
		var	rectTransp = new Rect(
			(float) (worldPos.x - _realW / 2 * Ui._scale),
			(float) (worldPos.y - _realH / 2 * Ui._scale),
			(float) (_realW * Ui._scale),
			(float) (_realH * Ui._scale)
		);
		for (var i = 0; i < _cChildren.Count; i++) {
			_cChildren[i].SetClipRect(rectTransp, true);
		}
	}
}}
