// Stand-in for the TMPro enums (TextAlignmentOptions, TextOverflowModes) and VertexGradient.
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Only a few of TMPro's alignment values are declared here.
    /// </summary>
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Bottom = 1026,
        MidlineLeft = 4097, Midline = 4098, MidlineGeoAligned = 4128,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196
    }

    public enum TextOverflowModes
    {
        Overflow = 0,
        Ellipsis = 1
    }

    public struct VertexGradient
    {
        public Color topLeft;
        public Color topRight;
        public Color bottomLeft;
        public Color bottomRight;

        public VertexGradient(Color color0, Color color1, Color color2, Color color3)
        {
            topLeft = color0;
            topRight = color1;
            bottomLeft = color2;
            bottomRight = color3;
        }
    }
}
