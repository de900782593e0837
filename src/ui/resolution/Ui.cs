/*
 * Supplies UI scaling as static members. A single Resolution is created lazily, its size class is
 * mapped to a scale factor, and the live screen size in pixels is divided by that factor to give
 * logical units. For example, a 1440-pixel-wide screen falls in Xxxhd, so Scale is 2 and
 * ScreenWidth is 720.
 */
using UnityEngine;

namespace ui.resolution {
  public class                                                    Ui {
    private static                                                Resolution     _resolution;

    public                                                                       Ui() {}

    public static                                                 Resolution     Resolution       => _resolution ?? (_resolution = new Resolution());
    /// <summary>
    /// The width and height are read live, while Scale comes from the class cached when Resolution
    /// was first created.
    /// </summary>
    public static                                                 double         ScreenWidth      => Screen.width  / Scale;
    public static                                                 double         ScreenHeight     => Screen.height / Scale;

    public static                                                 double         Scale {
      get {
        switch (Resolution.CurrentResolution()) {
          case ResolutionList.Hd:                                return 0.5;
          case ResolutionList.iHd:                               return 0.75;
          case ResolutionList.Xhd:                               return 1d;
          case ResolutionList.Xxhd:                              return 1.5;
          // The default branch covers Xxxhd.
          default:                                               return 2d;
        }
      }
    }

    /// <summary>
    /// _scale is evaluated once during static initialization, which also forces the Resolution to
    /// be created at that time.
    /// </summary>
    public static                                                 double         _scale                  = Scale;
  }
}
