/*
 * Mutable struct for one edit entry: its name, value getter, reflected property with target
 * object, read-only flag, display check and column span.
 */
using System;
using System.Reflection;

namespace ui.q.gui {

    public struct EditEntry {
        public bool ReadOnly;
        public string Name;
        public Func<object> Getter;
        public PropertyInfo PInfo;
        public object Target;
        public Func<bool> Display;
        public int ColSpan;
    }


}
