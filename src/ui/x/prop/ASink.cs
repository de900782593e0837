/*
 * Terminal node that runs a callback with its source's value whenever that source settles.
 * AddParent queues a new node, so the callback also runs on the first Tick after New.
 */
using System;

namespace ui.x.prop {
    /**
     * <summary>Final node of graph, executes callback on valid state</summary>
     */
    public class ASink<T> : BaseProp {
        private readonly Action _handler;
        
        private ASink(Prop<T> parent, Action handler) {
            _handler = handler;
            AddParent(parent);
        }

        public static ASink<T> New(Prop<T> source, Action<T> handler) {
            return new ASink<T>(source, () => {
                handler(source.Get());
            });
        }

        protected override void DoUpdate() {
            _handler();
        }
    }
}
