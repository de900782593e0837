/*
 * Abstract base for every state item. It holds the type id, an observable integer value and a
 * formatted view derived from that value, and looks up the localized name and description by type
 * id. Subclasses change how the value is created, formatted and where it can be obtained by
 * overriding the virtual members.
 */
using System.Collections.Generic;
using state.assetkey;
using state.reject;
using state.wheretoget;
using system.localization;
using ui.x.prop;

namespace state.items {

    public abstract class Item {

        public int TypeId;

        public readonly AAttr<int> NumValue;
        public readonly Prop<L> ValueFormatted;

        public abstract string AssetKey(AssetSize size);

        /// <summary>
        /// CreateValue and FormatValue are virtual calls made in the constructor. Overrides
        /// therefore run before subclass constructors, while subclass fields are still at their
        /// default values.
        /// </summary>
        protected Item() {
            NumValue = CreateValue();
            ValueFormatted = FormatValue(NumValue);
        }

        public virtual L Name() {
            return L.Item.Name(TypeId);
        }

        public virtual L Description() {
            return L.Item.Description(TypeId);
        }

        public virtual List<ItemLocation> WhereToGet(RejectEntry requirement) {
            return new List<ItemLocation>();
        }

        protected virtual AAttr<int> CreateValue() {
            return new AAttr<int>(0);
        }

        public virtual Prop<L> FormatValue(Prop<int> source) {
            return source.CastToT();
        }
    }
}
