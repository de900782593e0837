/*
 * Draws an on-screen stick as a back image holding a ring and a star image, which are kept in
 * fields so SetPos can move them. The back image stays at 0.6 opacity while idle and goes fully
 * opaque on Show. Hide dims it again and recenters both inner images.
 */
using System;
using ui.q.types;
using UnityEngine;

namespace coregame.renderer {
    public class Stick {
        ui.x.iface.IObj _base;
        ui.x.iface.IObj _cross;
        ui.x.iface.IObj _circle;

        public Stick() {
            _base = ((ui.x.iface.IObj) ui.x.X.ImgFixed("coregame.stick.back", null, null, 0, 0, 0, 0, Anchor.LeftTop, null, 30, 146, 1, 1, 0, 1600, null))[
                _circle = ui.x.X.ImgFixed("coregame.stick.ring", null, null, 0, 0, 0, 0, null, null, 0, 0, 1, 1, 0, 1, null),
                _cross = ui.x.X.ImgFixed("coregame.stick.star", null, null, 0, 0, 0, 0, null, null, 0, 0, 1, 1, 0, 2, null)
            ];
            _base.Opacity = .6;
        }

        public ui.x.iface.IObj GetRoot() => _base;

        public void Show() {
            _base.Opacity = 1;
        }

        public void Hide() {
            _base.Opacity = .6;
            SetPos(0, 0);
        }

        /// <summary>
        /// The offset is clamped to a radius of 80 and then scaled by 0.12. The star moves by the
        /// full scaled amount and the ring by half of it. Y is negated. For example, (160, 0) has
        /// length 160, so it is clamped to (80, 0), which puts the star at X 9.6 and the ring at X
        /// 4.8.
        /// </summary>
        public void SetPos(double x, double y) {
            var n = Math.Sqrt(x * x + y * y);
            const int m = 80;
            const double k = .12;
            if (n > m) {
                x = x * m / n;
                y = y * m / n;
            }

            _cross.X = x * k;
            _cross.Y = -y * k;
            _circle.X = x * k / 2f;
            _circle.Y = -y * k / 2f;
        }
    }
}
