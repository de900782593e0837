using System.Collections.Generic;
using System.Text;

namespace utils.SimpleJSON
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> _list = new List<JSONNode>();

        public override JSONNodeType Tag => JSONNodeType.Array;

        public override bool IsArray => true;

        public override int Count => _list.Count;

        /// <summary>
        /// A null value is stored as a JSONNull. Setting an index outside the list appends instead,
        /// so on a 3-element array arr[7] = x puts x at index 3.
        /// </summary>
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < _list.Count ? _list[index] : base[index]; }
            set
            {
                if (index >= 0 && index < _list.Count)
                    _list[index] = value ?? new JSONNull();
                else
                    Add(value);
            }
        }

        public override JSONNode this[string key]
        {
            get { return base[key]; }
            // The key is ignored; the value is appended.
            set { Add(value); }
        }

        public override IEnumerable<JSONNode> Children => _list;

        /// <summary>
        /// The key is ignored; a null item is stored as a JSONNull.
        /// </summary>
        public override void Add(string key, JSONNode item)
        {
            _list.Add(item ?? new JSONNull());
        }

        public override JSONNode Remove(int index)
        {
            if (index < 0 || index >= _list.Count)
                return null;
            var node = _list[index];
            _list.RemoveAt(index);
            return node;
        }

        /// <summary>
        /// List.Remove goes by Equals, which JSONNumber and JSONString override. The first element
        /// with an equal value is removed, possibly a different instance. The argument is returned
        /// even when nothing was removed.
        /// </summary>
        public override JSONNode Remove(JSONNode node)
        {
            _list.Remove(node);
            return node;
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('[');
            for (var i = 0; i < _list.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                _list[i].WriteTo(sb);
            }
            sb.Append(']');
        }
    }
}
