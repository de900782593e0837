/*
 * Holds a 2D affine transform as six doubles for positioning UI objects. Of builds it from
 * position, scale and rotation in degrees, MulTo composes it with a parent into a separate result,
 * and the getters read back position, scale or angle or map a point. GetPos, Y and GetPosCached
 * negate the stored y, while Translate does not.
 */
using System;
using UnityEngine;

namespace ui.q.helpers
{
    public class Mx
    {
        public static readonly Mx Identity = new Mx { _d = 1, _o = 1 };

        /// <summary>
        /// Layout as used by Translate: x' = _d·x + _r·y + _a and y' = _m·x + _o·y + _n.
        /// </summary>
        private double _r, _a;
        private double _n, _d;
        private double _o, _m;

        private Vector3 _posCache = new Vector3(0,0,0);
        private Vector3 _scaleCache = new Vector3(0,0,1);

        public void Of(double x, double y, double scaleX, double scaleY, double angle)
        {
            // Angle 0 skips the trig calls and gives exact 1 and 0.
            double cos = angle == 0 ? 1 : Math.Cos(angle * Math.PI / 180);
            double sin = angle == 0 ? 0 : Math.Sin(angle * Math.PI / 180);
            _r = -sin * scaleY; _a = x;
            _n = y; _d = cos * scaleX;
            _o = cos * scaleY; _m = sin * scaleX;
        }

        /// <summary>
        /// Writes a·this into result, so this is applied first and a after it; result must differ
        /// from both this and a, since its fields are overwritten while still being read.
        /// </summary>
        public void MulTo(Mx a, Mx result)
        {
            result._r = a._d * _r + a._r * _o;
            result._a = a._d * _a + a._r * _n + a._a;
            result._n = a._m * _a + a._o * _n + a._n;
            result._d = a._d * _d + a._r * _m;
            result._o = a._m * _r + a._o * _o;
            result._m = a._m * _d + a._o * _m;
        }

        public Vector3 GetPos()
        {
            return new Vector3((float)_a, (float)(-_n), 0);
        }

        public double X()
        {
            return _a;
        }

        public double Y()
        {
            return -_n;
        }

        /// <summary>
        /// Fills and returns a cached vector; being a struct, it reaches the caller as a copy.
        /// </summary>
        public Vector3 GetPosCached(double scale)
        {
            _posCache.x = (float)(_a * scale);
            _posCache.y = (float)(-_n * scale);

            return _posCache;
        }
        
        public Vector3 GetScale()
        {
            // Each scale is the length of a basis column, so it is never negative: a scaleX of -2
            // given to Of comes back as 2.
            _scaleCache.x = (float)Math.Sqrt(_d * _d + _m * _m);
            _scaleCache.y = (float)Math.Sqrt(_r * _r + _o * _o);

            return _scaleCache;
        }

        public double GetAngle()
        {
            // Otherwise the negated atan2 of the x column: Of with scale 1 and angle 90 gives _m =
            // 1 and _d near 0, so this returns about -90.
            if (_d == 1 && _m == 0) return 0;

            return -Math.Atan2(_m, _d) * 180 / Math.PI;
        }

        /// <summary>
        /// Maps a point through the full transform without negating y.
        /// </summary>
        public Vector2 Translate(Vector2 src)
        {
            return new Vector2(
                (float)(src.x * _d + src.y * _r + _a),
                (float)(src.x * _m + src.y * _o + _n)
                );
        }
    }
}
