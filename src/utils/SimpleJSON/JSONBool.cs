using System.Text;

namespace utils.SimpleJSON
{
    public class JSONBool : JSONNode
    {
        private bool _data;

        public JSONBool(bool data)
        {
            _data = data;
        }

        public override JSONNodeType Tag => JSONNodeType.Boolean;

        public override bool IsBoolean => true;

        /// <summary>
        /// Anything bool.TryParse does not read as true gives false. The parse ignores case, so
        /// "TRUE" gives true, while "1" gives false.
        /// </summary>
        public override string Value
        {
            get { return _data ? "true" : "false"; }
            set
            {
                bool v;
                _data = bool.TryParse(value, out v) && v;
            }
        }

        public override double AsDouble
        {
            get { return _data ? 1 : 0; }
            // Any non-zero value, NaN included, gives true.
            set { _data = value != 0; }
        }

        public override bool AsBool
        {
            get { return _data; }
            set { _data = value; }
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append(Value);
        }
    }
}
