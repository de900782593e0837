/*
 * Collects the values of a changeable set of element properties into one List<T> property. Each
 * element is kept in _valueHolders and also registered as a parent. Any element change therefore
 * makes DoUpdate rebuild the list in element order. Watch adds parents that only trigger a rebuild
 * without adding an element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.x.iface;
using utils.lang;

namespace ui.x.prop {
    public class AList<T> : Prop<List<T>> {
        private List<Prop<T>> _valueHolders = new List<Prop<T>>();

        private AList(List<Prop<T>> parents) {
            Value = new List<T>();
            foreach (var prop in parents) {
                Add(prop);
            }

            AddToModified(this);
        }

        public void Add(Prop<T> element) {
            _valueHolders.Add(element);
            AddParent(element);
        }
        
        public void Remove(Prop<T> element) {
            // List.Remove drops only the first matching holder, so an element added twice stays in
            // the list once.
            _valueHolders.Remove(element);
            RemoveParents(new List<BaseProp>{element});
        }
        
        public void Watch(BaseProp prop) {
            AddParent(prop);
        }
        
        public void Unwatch(BaseProp prop) {
            RemoveParents(new List<BaseProp>{prop});
        }
        
        protected override void DoUpdate() {
            // The same List instance is cleared and refilled rather than replaced, so anyone
            // holding Value sees it change. Clearing first means the Capacity assignment can never
            // fall below Count.
            Value.Clear();
            Value.Capacity = _valueHolders.Count;
            foreach (var h in _valueHolders) {
                Value.Add(h.Get());
            }
        }

        public Repeater Repeat(Func<T, IObj> generator) {
            // Every rebuild runs the generator again for every element, producing new objects that
            // the Repeater then attaches.
            return new Repeater(Ext.Map(this, (List<T> l) => {
                return l.Select(generator).ToList();
            }));
        }

        public static AList<T> Of(List<Prop<T>> parents) {
            // A null list is treated as an empty one.
            if (parents == null) return new AList<T>(new List<Prop<T>>());
            return new AList<T>(parents);
        }
    }
}
