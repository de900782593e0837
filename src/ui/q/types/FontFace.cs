/*
 * Wraps a Resources path to a TextMesh Pro font asset and loads the asset on first access, then
 * caches it. Three fixed faces are exposed as static instances.
 */
using TMPro;
using UnityEngine;

namespace ui.q.types {
  public class                                                    FontFace {
    private readonly                                              string         _asset;
    private                                                       TMP_FontAsset  _cache;

    private                                                                      FontFace(string asset) {
      _asset                                      = asset;
    }

    public                                                        TMP_FontAsset  FontAsset {
      get {
        // The check uses Unity's overloaded null comparison, so a load that returned nothing is
        // retried on every later access.
        if (_cache == null) {
          _cache                                  = Resources.Load<TMP_FontAsset>(_asset);
        }
        return _cache;
      }
    }

    /// <summary>
    /// Each path is relative to a Resources folder and has no file extension, which is the form
    /// Resources.Load expects.
    /// </summary>
    public static                                                 FontFace       Norm                    = new FontFace("Font/norm");
    public static                                                 FontFace       Bold                    = new FontFace("Font/bold");
    public static                                                 FontFace       Hdr                     = new FontFace("Font/hdr" );
  }
}
