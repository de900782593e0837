using System;

namespace ui.x.core {
    /// <summary>
    /// Growable list of nodes that exposes its backing array, so the per-frame layout loops can
    /// index Items directly. Remove keeps the order of the remaining nodes.
    /// </summary>
    public class FList {
        public XObj[] Items = new XObj[4];
        public int Count;

        public XObj this[int index] {
            get { return Items[index]; }
        }

        public void Add(XObj obj) {
            if (Count == Items.Length) {
                Array.Resize(ref Items, Items.Length * 2);
            }

            Items[Count++] = obj;
        }

        public bool Remove(XObj obj) {
            int index = Array.IndexOf(Items, obj, 0, Count);
            if (index < 0) return false;
            Count--;
            Array.Copy(Items, index + 1, Items, index, Count - index);
            Items[Count] = null;
            return true;
        }

        public void Clear() {
            Array.Clear(Items, 0, Count);
            Count = 0;
        }
    }
}
