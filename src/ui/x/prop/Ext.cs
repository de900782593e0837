/*
 * Extension helpers that build graph nodes on top of an existing property. Map, MapAction, MapAuto
 * and Not create AFunc, ASink and ASwitch nodes. MapNode and Repeat wrap mapped properties in
 * display nodes that attach generated objects to a parent.
 */
using System;
using System.Linq;
using system.localization;
using ui.x.iface;

namespace ui.x.prop {
    public static class Ext {
        public static Prop<T> Map<T, T1>(this Prop<T1> src, Func<T1, T> mapper) {
            return AFunc<T>.Of(src, mapper);
        }

        public static ASink<T> MapAction<T>(this Prop<T> src, Action<T> handler) {
            return ASink<T>.New(src, handler);
        }

        public static IDynamicNode MapNode<T>(this Prop<T> src, Func<T, IObj> generator) {
            // Each new source value builds a new object through the generator, and IfNode swaps it
            // in for the previous one.
            return new IfNode(src.Map(generator.Invoke));
        }

        public static ACache<T> Cached<T>(this Prop<T> src, Func<T, T, bool> changeDetector) {
            return ACache<T>.New(src, changeDetector);
        }

        public static AChange<T> OnChange<T>(this Prop<T> src, Action<T, T> handler) {
            return AChange<T>.New(src, handler);
        }
        
        public static Prop<T> MapAuto<T, TS>(this Prop<TS> parent, Func<TS, Prop<T>> mapper) {
            return ASwitch<T>.New(parent, mapper);
        }
        
        public static IDynamicNode Repeat<T>(this Prop<System.Collections.Generic.List<T>> prop, 
            Func<T, IObj> generator) {
            // Every change of the list regenerates the objects for all elements, as AList.Repeat
            // does.
            return new Repeater(prop.Map(l => {
                return l.Select(generator).ToList();
            }));
        }

        public static Prop<L> CastToT(this Prop<int> src) {
            // Maps each int to L by a plain cast.
            return src.Map(v => (L)v);
        }

        /// <summary>
        /// The same cast, for callers that name the type they show the number as.
        /// </summary>
        public static Prop<L> CastToT<T>(this Prop<int> src) {
            return src.CastToT();
        }

        public static Prop<bool> Not(this Prop<bool> src) {
            return src.Map(v => !v);
        }

        /// <summary>
        /// Shared constant properties. Bool returns one of these two instances instead of creating
        /// a node, so all callers receive the same objects.
        /// </summary>
        public static Prop<bool> True = new AVar<bool>(true);
        public static Prop<bool> False = new AVar<bool>(false);

        public static Prop<bool> Bool(this bool value) {
            return value ? True : False;
        }
    }
}
