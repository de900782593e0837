using System;

namespace utils.SimpleJSON
{
    public enum JSONTextMode
    {
        Compact,
        Indent
    }

    /// <summary>
    /// Numbering starts at 1, so default(JSONNodeType), which is 0, matches no named member.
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
}
