using System.Text;

namespace utils.SimpleJSON
{
    /// <summary>
    /// Arrays and objects store this in place of a null child, so their children are never null.
    /// </summary>
    public class JSONNull : JSONNode
    {
        public override JSONNodeType Tag => JSONNodeType.NullValue;

        public override bool IsNull => true;

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append("null");
        }
    }
}
