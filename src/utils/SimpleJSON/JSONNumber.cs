using System.Globalization;
using System.Text;

namespace utils.SimpleJSON
{
    public class JSONNumber : JSONNode
    {
        private double _data;

        public JSONNumber(double data)
        {
            _data = data;
        }

        public JSONNumber(string data)
        {
            Value = data;
        }

        public override JSONNodeType Tag => JSONNodeType.Number;

        public override bool IsNumber => true;

        public override string Value
        {
            // "R" with invariant culture gives text that parses back to the same double; for
            // example 0.1 is written as "0.1".
            get { return _data.ToString("R", CultureInfo.InvariantCulture); }
            set
            {
                double v;
                // Text that does not parse gives 0 rather than an error.
                _data = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }

        public override double AsDouble
        {
            get { return _data; }
            set { _data = value; }
        }

        public override long AsLong
        {
            // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            get { return (long) _data; }
            set { _data = value; }
        }

        public override bool AsBool
        {
            get { return _data != 0.0; }
            set { _data = value ? 1 : 0; }
        }

        /// <summary>
        /// Numbers are equal by value, not by instance; this is also what JSONArray.Remove(node)
        /// goes by.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as JSONNumber;
            return other != null ? _data == other._data : ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return _data.GetHashCode();
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append(Value);
        }
    }
}
