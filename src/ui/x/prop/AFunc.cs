/*
 * Builds a derived property whose value is recomputed from one to six source properties. Each Of
 * overload wraps the caller's mapper in a parameterless closure. That closure reads the sources'
 * current values with Get. The overload also registers every source as a parent, so the graph
 * recomputes this node after its sources settle. DoUpdate only reruns the closure and stores the
 * result.
 */
using System;
using System.Collections.Generic;
using utils.lang;

namespace ui.x.prop {
    public class AFunc<T> : Prop<T> {
        /// <summary>
        /// Closure over the sources. It runs only from DoUpdate, never at construction, so Value
        /// stays default(T) until the first update.
        /// </summary>
        private readonly Func<T> _mapper;

        private AFunc(Func<T> mapper, List<BaseProp> parents) {
            _mapper = mapper;
            // Registering the parents also marks and, if needed, queues this node, so the first
            // value is computed on a later Tick.
            AddParents(parents);
        }

        private AFunc(Func<T> mapper, BaseProp parent) {
            _mapper = mapper;
            AddParent(parent);
        }

        protected override void DoUpdate() {
            Value = _mapper();
        }

        public static AFunc<T> Of<T1>(Prop<T1> src, Func<T1, T> mapper) {
            // A single source goes through AddParent, while the multi-source overloads pass a list
            // so all parents are added in one AddParents call. Example: Of(a, b, (x, y) => x + y)
            // with a = 2 and b = 3 yields 5 after the next Tick.
            return new AFunc<T>(() => mapper(src.Get()), src);
        }

        public static AFunc<T> Of<T1, T2>(Prop<T1> src1, Prop<T2> src2, Func<T1, T2, T> mapper) {
            return new AFunc<T>(() => mapper(src1.Get(), src2.Get()), new List<BaseProp>{src1, src2});
        }

        public static AFunc<T> Of<T1, T2, T3>(Prop<T1> src1, Prop<T2> src2, Prop<T3> src3,
            Func<T1, T2, T3, T> mapper) {
            return new AFunc<T>(() => mapper(src1.Get(), src2.Get(), src3.Get()),
                new List<BaseProp> {src1, src2, src3});
        }

        public static AFunc<T> Of<T1, T2, T3, T4>(Prop<T1> src1, Prop<T2> src2, Prop<T3> src3, Prop<T4> src4,
            Func<T1, T2, T3, T4, T> mapper) {
            return new AFunc<T>(() => mapper(src1.Get(), src2.Get(), src3.Get(), src4.Get()),
                new List<BaseProp> {src1, src2, src3, src4});
        }

        public static AFunc<T> Of<T1, T2, T3, T4, T5>(Prop<T1> src1, Prop<T2> src2, Prop<T3> src3,
            Prop<T4> src4, Prop<T5> src5,
            LangExtensions.Func<T1, T2, T3, T4, T5, T> mapper) {
            // The five- and six-source overloads take their mapper as a LangExtensions delegate
            // type.
            return new AFunc<T>(() => mapper(src1.Get(), src2.Get(), src3.Get(), src4.Get(), src5.Get()),
                new List<BaseProp> {src1, src2, src3, src4, src5});
        }

        public static AFunc<T> Of<T1, T2, T3, T4, T5, T6>(Prop<T1> src1, Prop<T2> src2, Prop<T3> src3,
            Prop<T4> src4, Prop<T5> src5, Prop<T6> src6,
            LangExtensions.Func<T1, T2, T3, T4, T5, T6, T> mapper) {
            return new AFunc<T>(() => mapper(src1.Get(), src2.Get(), src3.Get(), src4.Get(), src5.Get(), src6.Get()),
                new List<BaseProp> {src1, src2, src3, src4, src5, src6});
        }
    }
}
