using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace utils.SimpleJSON
{
    /// <summary>
    /// Keys keep the order in which they were added. Enumerating a JSONObject typed as such gives
    /// its key/value pairs; through a JSONNode it gives the values.
    /// </summary>
    public class JSONObject : JSONNode
    {
        /// <summary>
        /// _keys keeps the insertion order and _dict does the lookups. Every add and remove must
        /// change both, or Count, the index access and the output fall out of step.
        /// </summary>
        private readonly List<string> _keys = new List<string>();
        private readonly Dictionary<string, JSONNode> _dict = new Dictionary<string, JSONNode>();

        public override JSONNodeType Tag => JSONNodeType.Object;

        public override bool IsObject => true;

        public override int Count => _keys.Count;

        public IEnumerable<string> Keys => _keys;

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                return key != null && _dict.TryGetValue(key, out node) ? node : base[key];
            }
            // Assigning to an existing key keeps its position and replaces the value.
            set { Add(key, value); }
        }

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < _keys.Count ? _dict[_keys[index]] : base[index]; }
            // Setting an index outside the keys does nothing, unlike JSONArray, which appends.
            set
            {
                if (index >= 0 && index < _keys.Count)
                    _dict[_keys[index]] = value ?? new JSONNull();
            }
        }

        public override IEnumerable<JSONNode> Children => _keys.Select(k => _dict[k]);

        /// <summary>
        /// The key must not be null, since Dictionary.ContainsKey throws on null, unlike the
        /// indexer, which checks for it.
        /// </summary>
        public override bool HasKey(string key)
        {
            return _dict.ContainsKey(key);
        }

        public override void Add(string key, JSONNode item)
        {
            // For example, a null key added when the object holds two keys becomes "#2". If a key
            // with that name already exists, its value is replaced.
            if (key == null)
                key = "#" + _keys.Count;
            if (!_dict.ContainsKey(key))
                _keys.Add(key);
            _dict[key] = item ?? new JSONNull();
        }

        public override JSONNode Remove(string key)
        {
            JSONNode node;
            if (key == null || !_dict.TryGetValue(key, out node))
                return null;
            _dict.Remove(key);
            _keys.Remove(key);
            return node;
        }

        public override JSONNode Remove(int index)
        {
            return index >= 0 && index < _keys.Count ? Remove(_keys[index]) : null;
        }

        /// <summary>
        /// Matches by reference, not by Equals. It returns right after removing, so the loop never
        /// goes on over the changed key list.
        /// </summary>
        public override JSONNode Remove(JSONNode node)
        {
            foreach (var key in _keys)
            {
                if (ReferenceEquals(_dict[key], node))
                    return Remove(key);
            }
            return null;
        }

        public new IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            // Iterates over a copy of the keys, so the object may be changed while it is being
            // enumerated.
            foreach (var key in _keys.ToList())
                yield return new KeyValuePair<string, JSONNode>(key, _dict[key]);
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('{');
            for (var i = 0; i < _keys.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                JSON.WriteString(sb, _keys[i]);
                sb.Append(':');
                _dict[_keys[i]].WriteTo(sb);
            }
            sb.Append('}');
        }
    }
}
