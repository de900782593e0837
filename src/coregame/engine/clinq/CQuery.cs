/*
 * Fluent query over map objects. A CQuery collects an origin tile, an area shape with a radius, a
 * type list, a flag, a predicate and a result type, then hands itself to MapManager, which calls
 * back once for each match. Each kind of filter can be set only once per query, and the typed
 * variants copy the settings into a query of the narrower type. The terminal methods (lists,
 * random picks, MaxBy, ClosestAttackable, ForEachTile) each run the search again, so one query can
 * be read several times.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.ctx;
using coregame.engine.mapobject;
using coregame.engine.tile;
using coregame.model.tile;
using coregame.pvp;
using JetBrains.Annotations;
using utils.lang;

namespace coregame.engine.clinq {
    public class CQuery<T> where T : MapObject {
        /// <summary>
        /// The values of _shape, as MapDb reads them.
        /// </summary>
        public static class AreaType {
            public const int SingleCell = 0;
            public const int Circle = 1;
            public const int Square = 2;
            public const int XRay = 3;
        }

        public Tile _origin;
        /// <summary>
        /// Shape 0 is the origin cell; 1 circle, 2 square, 3 napalm tiles, each using _radius.
        /// </summary>
        public int _shape = AreaType.SingleCell;
        public int _radius;
        /// <summary>
        /// Zero means no flag filter; the PvP helpers store a team number here.
        /// </summary>
        public int _flagFilter = 0;
        public MapObjectType[] _moFilter;
        public Predicate<T> _predicate;
        /// <summary>
        /// Holds the narrower result type once one is set; every typed filter refuses a second one.
        /// </summary>
        public Type _cast;

        /// <summary>
        /// Scratch state for MaxBy. Because it is static, every CQuery of the same T shares it, so
        /// a selector passed to MaxBy must not start another MaxBy over the same T.
        /// </summary>
        private static T result;
        private static int state;
        private static double best;
        private static Func<T, double> by;

        public CQuery() {
        }

        public CQuery(Tile origin) {
            _origin = origin;
        }

        /// <summary>
        /// Copies all settings into a query of a subtype, wrapping the predicate so it still
        /// receives values as T.
        /// </summary>
        private static CQuery<TS> DoCast<TS>(CQuery<T> proto) where TS : T {
            CQuery<TS> res = new CQuery<TS> {
                _origin = proto._origin,
                _shape = proto._shape,
                _radius = proto._radius,
                _flagFilter = proto._flagFilter,
                _moFilter = proto._moFilter,
                _predicate = proto._predicate == null ? (Predicate<TS>) null : v => proto._predicate((T) v),
                _cast = proto._cast
            };

            return res;
        }

        /// <summary>
        /// Throws if a type list is already set, so a type filter cannot be widened or replaced.
        /// </summary>
        public CQuery<T> Filter(params MapObjectType[] types) {
            if (_moFilter != null) {
                throw new InvalidOperationException("Mo filter exists");
            }

            _moFilter = types;

            return this;
        }

        /// <summary>
        /// The type and cast are stored on this query as well as on the returned copy, so this
        /// query cannot take another type filter or cast afterwards.
        /// </summary>
        public CQuery<TR> Filter<TR>(MapObjectType type) where TR : T {
            if (_moFilter != null) {
                throw new InvalidOperationException("Mo filter exists");
            }

            if (_cast != null) {
                throw new InvalidOperationException("Cast already exists");
            }

            _moFilter = new[] {type};

            _cast = typeof(TR);

            return DoCast<TR>(this);
        }

        public CQuery<TR> Filter<TR>(int flag) where TR : T {
            if (_flagFilter != 0) {
                throw new InvalidOperationException("Flag filter exists");
            }

            if (_cast != null) {
                throw new InvalidOperationException("Cast already exists");
            }

            _flagFilter = flag;

            _cast = typeof(TR);

            return DoCast<TR>(this);
        }

        /// <summary>
        /// Passing 0 leaves the query without a flag filter, and a later flag filter is still
        /// accepted.
        /// </summary>
        public CQuery<T> Filter(int flag) {
            if (_flagFilter != 0) {
                throw new InvalidOperationException("Flag filter exists");
            }

            _flagFilter = flag;

            return this;
        }

        public CQuery<T> Filter(Predicate<T> condition) {
            if (_predicate != null) {
                throw new InvalidOperationException("Predicate filter exists");
            }

            _predicate = condition;

            return this;
        }

        /// <summary>
        /// Limits the search to fighters of the given team by storing the team number in the flag
        /// filter.
        /// </summary>
        public CQuery<Fighter> PvpAlly(int team) {
            if (_flagFilter != 0) {
                throw new InvalidOperationException("Flag filter exists");
            }

            if (_cast != null) {
                throw new InvalidOperationException("Cast already exists");
            }

            _flagFilter = team;

            _cast = typeof(Fighter);

            CQuery<Fighter> result = new CQuery<Fighter> {
                _origin = _origin,
                _shape = _shape,
                _radius = _radius,
                _flagFilter = _flagFilter,
                _moFilter = _moFilter,
                _predicate = _predicate == null ? (Predicate<Fighter>) null : v => _predicate((T) (object) v),
                _cast = _cast
            };

            return result;
        }

        public CQuery<Fighter> PvpEnemy(int team) {
            if (_flagFilter != 0) {
                throw new InvalidOperationException("Flag filter exists");
            }

            if (_cast != null) {
                throw new InvalidOperationException("Cast already exists");
            }

            // For team 1 this filters on 2; for team 2 it filters on 1.
            _flagFilter = 3 - team;

            _cast = typeof(Fighter);

            CQuery<Fighter> result = new CQuery<Fighter> {
                _origin = _origin,
                _shape = _shape,
                _radius = _radius,
                _flagFilter = _flagFilter,
                _moFilter = _moFilter,
                _predicate = _predicate == null ? (Predicate<Fighter>) null : v => _predicate((T) (object) v),
                _cast = _cast
            };

            return result;
        }

        /// <summary>
        /// Collects every match that MapManager reports; the callback always returns false.
        /// </summary>
        public List<T> ToList() {
            List<T> res = new List<T>();

            MapManager.Query(this, v => {
                res.Add(v);
                return false;
            });

            return res;
        }

        public void ForEach(Action<T> handler) {
            ToList().ForEach(handler);
        }

        public IEnumerable<TR> Select<TR>(Func<T, TR> mapper) {
            return ToList().Select(mapper);
        }

        [CanBeNull]
        public T Random() {
            return ToList().TakeRandom();
        }

        /// <summary>
        /// Works on a fresh list, so removing picked items never touches the map.
        /// </summary>
        public List<T> Random(int count) {
            return ToList().TakeRandom(count);
        }

        public bool Exists() {
            return ToList().Count > 0;
        }

        /// <summary>
        /// MaxBy calls this once per match. The first match is only remembered, and by is first
        /// applied when a second match arrives.
        /// </summary>
        public static bool Check(T v) {
            if (state == 0) {
                result = v;
                state = 1;
            } else {
                if (state == 1) {
                    best = by(result);
                    state = 2;
                }

                double val = by(v);

                // The strict comparison keeps the earliest of equal scores: scores 3, 5, 5 select
                // the second object.
                if (val > best) {
                    best = val;
                    result = v;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null when nothing matches; with exactly one match, _by is never called.
        /// </summary>
        [CanBeNull]
        public T MaxBy(Func<T, double> _by) {
            state = 0;
            by = _by;
            MapManager.Query(this, Check);

            switch (state) {
                case 0:
                    return null;
                default:
                    return result;
            }
        }

        /// <summary>
        /// Radius 0 (the default) means reaching the target's own cell, as a bump or a pick-up does.
        /// </summary>
        public Pair<T, Tile> ClosestAttackable(Tile src, int radius = 0, [CanBeNull] Func<T, int> extraMaxBy = null) {
            return MapManager.ClosestAttackable(this, src, radius, extraMaxBy);
        }

        [CanBeNull]
        public T Any() {
            var list = ToList();

            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// The shape setters overwrite each other without a check, so the last one called wins.
        /// </summary>
        public CQuery<T> Circle(int radius) {
            _shape = AreaType.Circle;
            _radius = radius;

            return this;
        }

        public CQuery<T> Square(int radius) {
            _shape = AreaType.Square;
            _radius = radius;

            return this;
        }

        public CQuery<T> NapalmTiles(int radius) {
            _shape = AreaType.XRay;
            _radius = radius;

            return this;
        }

        /// <summary>
        /// Visits the tiles of the area rather than the objects on them.
        /// </summary>
        public void ForEachTile(Action<Tile> handler) {
            MapManager.QueryTiles(this, handler);
        }
    }
}
