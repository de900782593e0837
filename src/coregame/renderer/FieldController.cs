/*
 * Scrolls and zooms the game field by offsetting a root element so that a chosen point sits at the
 * screen centre, clamped so the view does not run past the field edges. SetZoom scales the zoom
 * pane and then reapplies the stored centre. MoveCenterManeuver animates the centre through
 * SetCenter.
 */
using coregame.engine.tile;
using ui.x.iface;
using ui.x.support;
using UnityEngine;

namespace coregame.renderer {
	public class FieldController {
		private readonly IObj _root;
		private readonly IObj _zoomPane;
		/// <summary>
		/// Half the screen size in UI units. The vertical half also loses 128 and, when a safe area
		/// is present, the average of its top and bottom insets.
		/// </summary>
		private readonly double _padX = Screen.width / ui.resolution.Ui.Scale / 2;
		private readonly double _padY = Screen.height / ui.resolution.Ui.Scale / 2 - 128;
		private readonly double _fieldW;
		private readonly double _fieldH;
		private readonly double _shift = Conf.TileSize / 2 + 12;
		private readonly double _dy = 32;

		private double _zoom = 1;

		public FieldController(IObj root, IObj zoomPane, int fieldW, int fieldH) {
			this._root = root;
			this._zoomPane = zoomPane;
			this._fieldW = fieldW * Conf.TileSize + 24;
			this._fieldH = fieldH * Conf.TileSize + 24;

			if (Screen.height != Screen.safeArea.height) {
				var top = U.FromReal(Screen.height - Screen.safeArea.yMax);
				var bottom = U.FromReal(Screen.safeArea.yMin);
				_padY -= ((double) top + (double) bottom) / 2;
			}
		}

		public double X { get; private set; }
		public double Y { get; private set; }

		public void SetZoom(double value) {
			this._zoom = value;
			_zoomPane.ScaleX = value;
			_zoomPane.ScaleY = value;
			SetCenter(X, Y);
		}

		/// <summary>
		/// X and Y keep the requested centre unclamped, so a later zoom can clamp it again. Example
		/// at zoom 1 with a 10-tile field (1464 wide), _shift 84 and _padX 540: x is clamped to
		/// 456..840. A scaled field narrower than the screen is centred instead.
		/// </summary>
		public void SetCenter(double x, double y) {
			this.X = x;
			this.Y = y;

			double nX;
			var rW = _fieldW * _zoom;
			if (rW < 2 * _padX) nX = _fieldW / 2 - _shift;
			else {
				var xBorderMin = _padX / _zoom - _shift;
				var xBorderMax = _fieldW - _shift - _padX / _zoom;
				nX = X;
				if (nX < xBorderMin) nX = xBorderMin;
				if (nX > xBorderMax) nX = xBorderMax;
			}

			double nY;
			var rH = _fieldH * _zoom;
			if (rH < 2 * _padY) nY = _fieldH / 2 - _shift + _dy / _zoom;
			else {
				var yBorderMin = _padY / _zoom - _shift;
				var yBorderMax = _fieldH - _shift - _padY / _zoom;
				nY = Y;
				if (nY < yBorderMin) nY = yBorderMin;
				if (nY > yBorderMax) nY = yBorderMax;
				nY += _dy / _zoom;
			}

			_root.X = -nX;
			_root.Y = -nY;
		}
	}
}
