/*
 * Offers registration calls for a property editor, a read-only entry from a name and value getter
 * and an editable entry from a property expression, each with an optional display predicate and
 * column span.
 */
using System.Collections.Generic;
using ui.x.support;

namespace ui.q.gui
{
    public class PropEditor
    {
        private List<EditEntry> props = new List<EditEntry>();

        public void AddReadOnly(string name, System.Func<object> getter, System.Func<bool> display = null, int colspan = 1)
        {
        }
        

        public void AddProp<T>(System.Linq.Expressions.Expression<System.Func<T>> expr, System.Func<bool> display = null, int colSpan = 1)
        {
        }
    }
}
