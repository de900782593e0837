// Stand-in for TMPro.TMP_FontAsset: a named font with no glyphs.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object
    {
    }
}
