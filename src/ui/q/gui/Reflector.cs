/*
 * Reads a field of the given type by name through reflection, public or non-public, instance or
 * static; for a static field the instance argument is ignored.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace ui.q.gui
{
    public static class Reflector
    {
        public static object GetInstanceField(Type type, object instance, string fieldName)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo field = type.GetField(fieldName, flags);
            // When no field matches, GetField returns null and this line throws
            // NullReferenceException.
            return field.GetValue(instance);
        }
    }
}
