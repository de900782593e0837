/*
 * Defines the base of a JSON value tree, plus the placeholder node that a missed read returns. The
 * base members answer as an empty leaf: indexers hand back a JSONLazyCreator, Value is empty, and
 * every As* getter parses Value with the invariant culture. Subclasses therefore override Value,
 * the indexers and WriteTo to become real nodes. Equality treats JSONNull, JSONLazyCreator and a
 * null reference as one null, and the implicit conversions rely on that to turn missing data into
 * null, 0 or false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace utils.SimpleJSON
{
    public enum JSONTextMode
    {
        Compact,
        Indent
    }

    /// <summary>
    /// Numbered from 1; None is the Tag that a JSONLazyCreator reports.
    /// </summary>
    public enum JSONNodeType
    {
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7
    }

    /// <summary>
    /// A JSON value. Reading an absent key or index gives a node that compares equal to null
    /// and reads as 0, "", false or an empty array, so optional fields need no checks.
    /// </summary>
    public abstract class JSONNode : IEnumerable<JSONNode>
    {
        public abstract JSONNodeType Tag { get; }

        /// <summary>
        /// Where this base indexer is kept, each read makes a fresh creator bound to this node and
        /// key, and writes are dropped.
        /// </summary>
        public virtual JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, key); }
            set { }
        }

        /// <summary>
        /// Index reads pass a null key, so a later write into the creator appends to this node
        /// through Add instead of setting a slot.
        /// </summary>
        public virtual JSONNode this[int index]
        {
            get { return new JSONLazyCreator(this, null); }
            set { }
        }

        /// <summary>
        /// Every As* getter parses this text, so a base node reads as 0, and as false because ""
        /// fails both TryParse calls and the empty test.
        /// </summary>
        public virtual string Value
        {
            get { return ""; }
            set { }
        }

        public virtual int Count => 0;

        public virtual bool IsNumber => false;
        public virtual bool IsString => false;
        public virtual bool IsBoolean => false;
        public virtual bool IsNull => false;
        public virtual bool IsArray => false;
        public virtual bool IsObject => false;

        public virtual IEnumerable<JSONNode> Children
        {
            // Yields nothing, so a foreach over a leaf runs zero times.
            get { yield break; }
        }

        public virtual void Add(string key, JSONNode item)
        {
        }

        public void Add(JSONNode item)
        {
            // Passes a null key and leaves it to the override to decide what that means.
            Add(null, item);
        }

        public virtual JSONNode Remove(string key)
        {
            return null;
        }

        public virtual JSONNode Remove(int index)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode node)
        {
            return node;
        }

        public virtual bool HasKey(string key)
        {
            return false;
        }

        /// <summary>
        /// Text that fails the parse, such as "" or "abc", gives 0.0. The setter writes round-trip
        /// "R" text, so reading it back yields the same double.
        /// </summary>
        public virtual double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        public virtual int AsInt
        {
            // The cast drops the fraction toward zero: "3.9" gives 3 and "-3.9" gives -3.
            get { return (int) AsDouble; }
            set { AsDouble = value; }
        }

        public virtual long AsLong
        {
            get
            {
                long v;
                // The exact integer parse comes first so that large values keep digits a double
                // would lose; "1e3" fails it and falls back to (long)1000.0, which is 1000.
                return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long) AsDouble;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            get { return (float) AsDouble; }
            set { AsDouble = value; }
        }

        public virtual bool AsBool
        {
            get
            {
                bool v;
                // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
                // white space.
                if (bool.TryParse(Value, out v))
                    return v;
                // A non-empty text reads as true unless it is a number that is 0 (a present
                // "name" passes GameState's test).
                double d;
                // Example: "0.0" gives false and "2" gives true.
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d != 0.0;
                // Only text that is neither a bool nor a number reaches here, so "yes" is true and
                // "" is false.
                return !string.IsNullOrEmpty(Value);
            }
            set { Value = value ? "true" : "false"; }
        }

        /// <summary>
        /// A node that is not a JSONArray gets a new empty array that is not attached, so adding to
        /// it leaves the tree unchanged.
        /// </summary>
        public virtual JSONArray AsArray => this as JSONArray ?? new JSONArray();

        /// <summary>
        /// Same as AsArray: the new empty object is not linked to this node.
        /// </summary>
        public virtual JSONObject AsObject => this as JSONObject ?? new JSONObject();

        public IEnumerator<JSONNode> GetEnumerator()
        {
            // Lets foreach over a node walk its Children.
            return Children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            WriteTo(sb);
            return sb.ToString();
        }

        internal abstract void WriteTo(StringBuilder sb);

        private static bool IsNullLike(object node)
        {
            // A null reference, a JSONNull or a JSONLazyCreator all count as null.
            return ReferenceEquals(node, null) || node is JSONNull || node is JSONLazyCreator;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            // The same reference is equal at once. Otherwise, if either side is null-like, both
            // must be, so node["missing"] == null is true. Other pairs go to Equals, which in the
            // base compares references, so comparing with a string does not compare Value.
            if (ReferenceEquals(a, b))
                return true;
            var aNull = IsNullLike(a);
            var bNull = IsNullLike(b);
            if (aNull || bNull)
                return aNull && bNull;
            return a.Equals(b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static implicit operator JSONNode(string s)
        {
            // A null string becomes a JSONNull, so assigning null stores a present null node
            // rather than a missing one.
            return s == null ? (JSONNode) new JSONNull() : new JSONString(s);
        }

        public static implicit operator string(JSONNode d)
        {
            // Null-like nodes, including missing keys, give a null string rather than Value's
            // empty text.
            return d == null ? null : d.Value;
        }

        public static implicit operator JSONNode(double n)
        {
            return new JSONNumber(n);
        }

        public static implicit operator double(JSONNode d)
        {
            // A missing or JSONNull node gives 0 without consulting AsDouble.
            return d == null ? 0 : d.AsDouble;
        }

        public static implicit operator JSONNode(float n)
        {
            return new JSONNumber(n);
        }

        public static implicit operator float(JSONNode d)
        {
            return d == null ? 0 : d.AsFloat;
        }

        public static implicit operator JSONNode(int n)
        {
            return new JSONNumber(n);
        }

        public static implicit operator int(JSONNode d)
        {
            return d == null ? 0 : d.AsInt;
        }

        public static implicit operator JSONNode(long n)
        {
            return new JSONNumber(n);
        }

        public static implicit operator long(JSONNode d)
        {
            return d == null ? 0L : d.AsLong;
        }

        public static implicit operator JSONNode(bool b)
        {
            return new JSONBool(b);
        }

        public static implicit operator bool(JSONNode d)
        {
            // Null-like nodes give false; any other node answers through AsBool.
            return d != null && d.AsBool;
        }
    }

    /// <summary>
    /// What an absent key or index reads as: equal to null, empty, zero. Writing a key into it
    /// makes it an object that takes its place in the parent.
    /// </summary>
    internal class JSONLazyCreator : JSONNode
    {
        /// <summary>
        /// The node the missed read came from; it receives the new object on the first write.
        /// </summary>
        private readonly JSONNode _parent;
        /// <summary>
        /// Null when the creator came from an int indexer, which makes Made call Add instead of a
        /// keyed set.
        /// </summary>
        private readonly string _key;
        /// <summary>
        /// The object built on the first write; later reads and writes go through it.
        /// </summary>
        private JSONObject _made;

        public JSONLazyCreator(JSONNode parent, string key)
        {
            _parent = parent;
            _key = key;
        }

        public override JSONNodeType Tag => JSONNodeType.None;

        public override JSONNode this[string key]
        {
            // Chains of reads stay lazy. For a["x"]["y"]["z"] = 1 on a missing x, the inner
            // creator's Made sets its parent creator's "y", whose own Made first sets a["x"]. Both
            // levels get built only when the final write happens.
            get { return _made != null ? _made[key] : new JSONLazyCreator(this, key); }
            set { Made()[key] = value; }
        }

        public override void Add(string key, JSONNode item)
        {
            Made().Add(key, item);
        }

        /// <summary>
        /// Builds the object once and hooks it into the parent, by key or by Add when the key is
        /// null. Reusing _made keeps repeated writes in a single object.
        /// </summary>
        private JSONObject Made()
        {
            if (_made == null)
            {
                _made = new JSONObject();
                if (_key != null)
                    _parent[_key] = _made;
                else
                    _parent.Add(_made);
            }
            return _made;
        }

        internal override void WriteTo(StringBuilder sb)
        {
            // Writes "null" whether or not _made has been built.
            sb.Append("null");
        }
    }
}
