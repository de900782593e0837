/*
 * Displays a sprite, looked up by key through AssetManager, on the Image component of the wrap it
 * is configured on. The key is either fixed or a Prop<string>. With a Prop, a change reloads the
 * sprite at once while the element is active; otherwise the stored key waits for the next
 * OnConfigure. Color and FillPercent are stored in fields so OnConfigure can apply them to
 * whichever Image it binds. OnConfigure also sets the image type and fill settings from ImageMode
 * and joins any enclosing scroll for clipping. OnDestroy leaves that scroll.
 */
using system.sound;
using UiColor = UnityEngine.Color;
using UnityEngine;
using UnityEngine.UI;
using ui.assets;
using ui.q.helpers;
using ui.q.types;
using ui.resolution;
using ui.x.core;
using ui.x.iface;
using ui.x.pool;
using ui.x.prop;
using ui.x.support;
using Object = UnityEngine.Object;

namespace ui.x.raw {
 
public class XImg : XObj, IImg {
	readonly		ImageMode		_mode;
	Image						_image;

	public XImg (Prop<string> assetKey, Prop<bool> show, U width, U height,
		double padL, double padR,  double padT, double padB, 
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, string id,
		ImageMode mode) :
	base (show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, true) {
		_mode = mode;
		// The key is read once so it is ready before configuration. The subscription kept in
		// _slot2 updates the key and pushes the new sprite only while active, because before
		// OnConfigure there is no _image to write to.
		_assetKey = assetKey.Get(); _slot2 = assetKey.MapAction(v => { _assetKey = v; if (_active) UpdateAssetKey(); });
	}
	
	public XImg (string assetKey, Prop<bool> show, U width, U height,
		double padL, double padR,  double padT, double padB, 
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, string id,
		ImageMode mode) :
	base (show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, true) {
		_mode = mode;
		_assetKey = assetKey;
	}

	public XImg (Prop<string> assetKey, U width, U height,
		double padL, double padR,  double padT, double padB, 
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, string id,
		ImageMode mode) :
	base (width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, true) {
		_mode = mode;
		_assetKey = assetKey.Get(); _slot2 = assetKey.MapAction(v => { _assetKey = v; if (_active) UpdateAssetKey(); });
	}
	
	public XImg (string assetKey, U width, U height,
		double padL, double padR,  double padT, double padB, 
		Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment, string id,
		ImageMode mode) :
	base (width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, true) {
		_mode = mode;
		_assetKey = assetKey;
	}

	/// <summary>
	/// Only the rgb of the given colour is used, and alpha is always replaced by RealOpacity. The
	/// colour is kept in _color so OnConfigure and OpacityChanged can rebuild it later.
	/// </summary>
	public UiColor		Color { set {
		_color = value;
		if (_active)_image.color = new UiColor(value.r, value.g, value.b, (float) RealOpacity);
	}}

	UiColor	_color = UiColor.white;

	/// <summary>
	/// The value is clamped to 0..1, so 1.4 becomes 1 and -0.2 becomes 0. It is written at once
	/// when an Image is bound; otherwise OnConfigure applies the stored value.
	/// </summary>
	public double		FillPercent { set {
		_fillAmount = value < 0 ? 0 : value > 1 ? 1 : value;
		if (_image != null) _image.fillAmount = (float) _fillAmount;
	}}

	/// <summary>
	/// Starts at 1, so filled modes show the whole sprite until a percentage is set.
	/// </summary>
	double	_fillAmount = 1;

	/// <summary>
	/// Sprite size in layout units, found as pixel size divided by Ui.Scale: a 200 px sprite at
	/// scale 2 gives 100. Both stay 0 until a sprite has been loaded, and they serve as the default
	/// size.
	/// </summary>
	double	_spriteW;
	double	_spriteH;

	protected override	double	DefaultWidth  () { return _spriteW; }
	protected override	double	DefaultHeight () { return _spriteH; }

	string	_assetKey;

	/// <summary>
	/// Needs _image to be bound already, because it assigns the sprite to it.
	/// </summary>
	void	UpdateAssetKey () {
		var	sprite = AssetManager.GetSprite(_assetKey);
		_spriteW = sprite.rect.width / Ui.Scale;
		_spriteH = sprite.rect.height / Ui.Scale;
		this._image.sprite = sprite;
		// The pivot is normalised from pixels to 0..1 by the sprite's rect, so a pivot of (50, 25)
		// on a 100 x 50 sprite becomes (0.5, 0.5).
		Wrap.Transform.pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
	}

	/// <summary>
	/// _image must be bound before UpdateAssetKey runs, because that call writes the sprite into
	/// it.
	/// </summary>
	protected override	void	OnConfigure (XWrap wrap) {
		this._image = wrap.Image;
		this.UpdateAssetKey();
		this._image.type = ToImageType(_mode);
		this._image.color = new UiColor(this._color.r, this._color.g, this._color.b, (float) RealOpacity);
		if (CurScroll != null) CurScroll.RegisterClippable(this._image);

		// Fill direction is set only for the filled modes. In Unity's fill origins, 0 and 1 on
		// Horizontal are left and right, and 2 on Radial360 is the top, where SkillRadial then
		// fills counter-clockwise.
		if (_mode == ImageMode.FilledLeft) {
			_image.fillMethod = Image.FillMethod.Horizontal;
			_image.fillOrigin = 0;
		} else if (_mode == ImageMode.FilledRight) {
			_image.fillMethod = Image.FillMethod.Horizontal;
			_image.fillOrigin = 1; 
		} else if (_mode == ImageMode.SkillRadial) {
			_image.fillMethod = Image.FillMethod.Radial360;
			_image.fillOrigin = 2;
			_image.fillClockwise = false;
		}
		// The stored fill is applied in every mode, but it only has a visible effect for the
		// Filled type.
		_image.fillAmount = (float) _fillAmount;
		
		// By default the image does not take pointer hits; a subclass can override RaycastTarget
		// to change that.
		this._image.raycastTarget = RaycastTarget();
	}

	protected override	void		OpacityChanged	() {
		this._image.color = new UiColor(this._color.r, this._color.g, this._color.b, (float) RealOpacity);
	}
	/// <summary>
	/// Leaving the scroll lets XScroll clear this image's clip rect and stop updating it.
	/// </summary>
	protected override	void		OnDestroy		() {
		if (CurScroll != null) CurScroll.UnregisterClippable(this._image);
	}

	public override		int		GetComponentType () { return XType.Image; }
	protected virtual	bool		RaycastTarget () { return false; }

	/// <summary>
	/// FilledLeft, FilledRight and SkillRadial all map to Unity's Filled type and differ only in
	/// the fill settings from OnConfigure; any mode not listed throws.
	/// </summary>
	static Image.Type	ToImageType (ImageMode mode) {
		switch (mode) {
			case ImageMode.Simple 		: return Image.Type.Simple;
			case ImageMode.Sliced 		: return Image.Type.Sliced;
			case ImageMode.Tiled 		: return Image.Type.Tiled;
			case ImageMode.FilledLeft:
			case ImageMode.FilledRight:
			case ImageMode.SkillRadial: return Image.Type.Filled;
		}
		throw new System.ArgumentOutOfRangeException(nameof(mode), mode, null);
	}
}}
