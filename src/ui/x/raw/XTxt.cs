/*
 * A TextMeshPro text element whose string is the Translation of an L value, either fixed or from a
 * Prop<L>. OnConfigure applies the TextStyle, adding opacity, scaled font size, gradient,
 * alignment and overflow mode. It registers the text with any enclosing scroll for clipping and
 * then sets the string. The default size is measured from TMP's preferred size, converted back to
 * layout units through Ui.Scale.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using system.localization;
using system.sound;
using ui.q.helpers;
using ui.q.types;
using ui.q.raw.txt;
using ui.resolution;
using ui.x.core;
using ui.x.pool;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw {
public class XTxt : XObj {
	L	_text;	
	readonly	TextStyle				_style;
	readonly	TextAlignmentOptions	_textAlignment;
	readonly	bool					_ellipsis;

	public XTxt(Prop<L> text, U width, U height, TextStyle style, TextAlignmentOptions textAlignment, Layout layout = Layout.Block, double x = 0, double y = 0, int z = 1, bool ellipsis = false) :
	base (width, height, 0, 0, 0, 0, layout, Anchor.Middle, x, y, 1, 1, 0, 1, z, Anchor.Middle, "[Txt]", true) {
		// While inactive, only _text is updated; OnConfigure writes it to the component later.
		this._text = text.Get(); _slot2 = text.MapAction(t => {
			_text = t; if (_active) _tmpro.text = _text.Translation;
		});
		this._style = style;
		this._textAlignment = textAlignment;
		this._ellipsis = ellipsis;
	}

	public XTxt(L text, U width, U height, TextStyle style, TextAlignmentOptions textAlignment, Layout layout = Layout.Block, double x = 0, double y = 0, int z = 1, bool ellipsis = false) :
	base (width, height, 0, 0, 0, 0, layout, Anchor.Middle, x, y, 1, 1, 0, 1, z, Anchor.Middle, "[Txt]", true) {
		_text = text;
		this._style = style;
		this._textAlignment = textAlignment;
		this._ellipsis = ellipsis;
	}

	protected override double DefaultWidth () { return _tmpro.preferredWidth / Ui.Scale; }
	/// <summary>
	/// The rect is set to the already computed _realW, in pixels, before measuring, so
	/// preferredHeight reflects wrapping at that width: a 100-unit width at scale 2 measures at 200
	/// px.
	/// </summary>
	protected override double DefaultHeight () {
		_tmpro.rectTransform.sizeDelta = new Vector2((float) (_realW * Ui.Scale), 0);
		return _tmpro.preferredHeight / Ui.Scale;
	}
	
	TextMeshProUGUI	_tmpro;
	
	protected override void OnConfigure (XWrap wrap) {
		this._tmpro = wrap.TmPro;
		this._tmpro.font = _style.FontFace.FontAsset;
		// The material is picked from TextManager's list by the style's index, so that index must
		// be in range.
		this._tmpro.fontMaterial = TextManager.instance.Materials[_style.MatIndex];
		// Style sizes are in layout units and are multiplied by Ui.Scale into pixels.
		this._tmpro.fontSize = (float) (_style.FontSize * Ui.Scale);
		this._tmpro.color = new Color(_style.Color.r, _style.Color.g, _style.Color.b, (float) RealOpacity);
		this._tmpro.enableVertexGradient = _style.Gradient;
		// VertexGradient takes top-left, top-right, bottom-left and bottom-right colours, which
		// gives a top-to-bottom gradient.
		if (_style.Gradient) this._tmpro.colorGradient = new VertexGradient(_style.TopColor, _style.TopColor, _style.BottomColor, _style.BottomColor);
		this._tmpro.alignment = _textAlignment;
		this._tmpro.overflowMode = _ellipsis ? TextOverflowModes.Ellipsis : TextOverflowModes.Overflow;

		if (this.CurScroll != null) this.CurScroll.RegisterClippable(this._tmpro);
		// The text is assigned after all styling is in place.
		this._tmpro.text = this._text.Translation;
	}
	
	protected override	void		OpacityChanged	() {
		this._tmpro.color = new Color(_style.Color.r, _style.Color.g, _style.Color.b, (float) RealOpacity);
	}
	protected override	void		OnDestroy		() {
		if (this.CurScroll != null) this.CurScroll.UnregisterClippable(this._tmpro);
	}

	public override int GetComponentType()				{ return XType.Text; }
}}
