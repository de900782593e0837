/*
 * Takes a snapshot of the screen size at construction and assigns a single width-based size class
 * to it. CurrentResolution returns that stored class even if the screen later changes.
 */
using UnityEngine;

namespace ui.resolution {
  public class                                                    Resolution {
    readonly                                                      ResolutionList _actualResolution;

    public Resolution() {
      ScreenWidth                                 = Screen.width;
      ScreenHeight                                = Screen.height;
      // The class is computed once, so later resizes or rotations do not change it.
      _actualResolution                           = DetermineResolution();
    }

    public int                                                    ScreenWidth     { get; private set; }
    public int                                                    ScreenHeight    { get; private set; }

    /// <summary>
    /// Buckets by width in pixels: 1340 and up is Xxxhd, 1080–1339 is Xxhd, 720–1079 is Xhd,
    /// 600–719 is iHd, and below 600 is Hd.
    /// </summary>
    private ResolutionList                                        DetermineResolution() {
      if        (Screen.width >= 1080) {
        if      (Screen.width >= 1340) {
          return ResolutionList.Xxxhd;
        } else {
          return ResolutionList.Xxhd;
        }
      } else if (Screen.width >= 720) {
        return ResolutionList.Xhd;
      } else if (Screen.width >= 600) {
        return ResolutionList.iHd;
      } else {
        return ResolutionList.Hd;
      }
    }

    public ResolutionList CurrentResolution() {
      return _actualResolution;
    }
  }
}
