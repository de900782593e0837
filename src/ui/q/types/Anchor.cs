/*
 * Represents one of nine screen anchor points as four edge flags, exposed only through fixed
 * static instances. Because the constructor is private, no other flag combinations can be created
 * outside the class. For each axis, at most one flag is set in any preset, and an axis with both
 * flags false means the middle position.
 */
namespace ui.q.types {
  public class Anchor {
    /// <summary>
    /// IsTop and IsBottom are never both true in the presets, and neither are IsLeft and IsRight.
    /// </summary>
    public readonly                                                   bool           IsTop;
    public readonly                                                   bool           IsBottom;
    public readonly                                                   bool           IsLeft;
    public readonly                                                   bool           IsRight;

    /// <summary>
    /// Arguments run top, bottom, left, right, which is not the order of the preset names, where
    /// the horizontal word comes first.
    /// </summary>
    Anchor(bool top, bool bottom, bool left, bool right) {
      IsTop    = top;
      IsBottom = bottom;
      IsLeft   = left;
      IsRight  = right;
    }

    public static                                                     Anchor         LeftTop          = new Anchor(true , false, true , false);
    public static                                                     Anchor         LeftMiddle       = new Anchor(false, false, true , false);
    public static                                                     Anchor         LeftBottom       = new Anchor(false, true , true , false);
    public static                                                     Anchor         MiddleTop        = new Anchor(true , false, false, false);
    /// <summary>
    /// Middle sets no flag at all, which marks the center on both axes.
    /// </summary>
    public static                                                     Anchor         Middle           = new Anchor(false, false, false, false);
    public static                                                     Anchor         MiddleBottom     = new Anchor(false, true , false, false);
    public static                                                     Anchor         RightTop         = new Anchor(true , false, false, true );
    public static                                                     Anchor         RightMiddle      = new Anchor(false, false, false, true );
    public static                                                     Anchor         RightBottom      = new Anchor(false, true , false, true );
  }
}
