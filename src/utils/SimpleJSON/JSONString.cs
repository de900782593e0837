using System.Text;

namespace utils.SimpleJSON
{
    public class JSONString : JSONNode
    {
        private string _data;

        public JSONString(string data)
        {
            // Null becomes "", so _data is never null, which GetHashCode relies on.
            _data = data ?? "";
        }

        public override JSONNodeType Tag => JSONNodeType.String;

        public override bool IsString => true;

        public override string Value
        {
            get { return _data; }
            set { _data = value ?? ""; }
        }

        /// <summary>
        /// Also equal to a plain string with the same text; string's own Equals does not return
        /// true the other way round.
        /// </summary>
        public override bool Equals(object obj)
        {
            var s = obj as string;
            if (s != null)
                return _data == s;
            var other = obj as JSONString;
            return other != null ? _data == other._data : ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return _data.GetHashCode();
        }

        internal override void WriteTo(StringBuilder sb)
        {
            JSON.WriteString(sb, _data);
        }
    }
}
