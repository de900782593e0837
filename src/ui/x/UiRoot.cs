/*
 * Creates a single root UI object on the first Add or Update call. The root takes the main camera,
 * sets it to orthographic rendering, pads for the screen safe area and attaches a Canvas,
 * CanvasScaler and SRayCaster to its pooled wrapper. Each Update runs a full layout pass:
 * visibility, component updates and pre-render, then width, X, height and Y, and finally applies
 * the results to children. ResetInstance drops the instance, so the next Add or Update builds a
 * new one.
 */
using UnityEngine;
using UnityEngine.UI;
using ui.q.types;
using ui.x.core;
using ui.x.iface;
using ui.x.pool;
using ui.x.support;

namespace ui.x {
  /// <summary>Root UI object. Wrapped around Main canvas.</summary>
  public sealed class UiRoot : XObj {
    private static UiRoot _instance;
    private readonly Camera _camera;
    UiRoot() : base(
      U.FromReal(Screen.width), U.FromReal(Screen.height),
      0.0, 0.0, 0.0, 0.0,
      ui.q.types.Layout.Block, Anchor.Middle, 0.0, 0.0,
      1.0, 1.0, 0.0, 1.0,
      0, Anchor.Middle, "[Root]", true
    ) {
      _camera = Camera.main;
      // Ensure a camera was found
      if(_camera == null) {
      throw new System.InvalidOperationException(
        "No main camera found; Make sure there is one camera " +
        "with tag 'Main Camera'"
      );
      }
      // Configure camera settings
      _camera.clearFlags = CameraClearFlags.SolidColor;
      _camera.backgroundColor = new Color32(0, 15, 42, 255);
      _camera.orthographic = true;
      // orthographicSize is half the view height in world units. For a 1080-pixel screen, 540 maps
      // one unit to one pixel vertically.
      _camera.orthographicSize = Screen.height >> 1;
      _camera.transform.position = new Vector3(0.0f, 0.0f, -1000.0f);
      // Padding is set only when the safe area is shorter than the screen. For example, height
      // 2436 with yMax 2392 and yMin 68 gives a top pad of 44 and a bottom pad of 68.
      if(Screen.height != Screen.safeArea.height) {
        _padT = U.FromReal(Screen.height - Screen.safeArea.yMax);
        _padB = U.FromReal(Screen.safeArea.yMin);
      }
      // Wrap must exist before OnConfigure, which adds components to Wrap.Go and reads _camera,
      // set above.
      Wrap = XPool.Get(GetComponentType(), 0);
      _active = true;
      OnConfigure(Wrap);
    }
    /// <summary>Add child to root.</summary>
    public static void Add(IObj child) {
      if(_instance == null) _instance = new UiRoot();
      ((XObj)_instance).Add(child);
    }
    /// <returns>Component type of the root.</returns>
    public override int GetComponentType() { return XType.Root; }
    /// <summary>Reset the static instance.</summary>
    public static void ResetInstance() { _instance = null; }
    /// <summary>Get RectTransform of root.</summary>
    public static RectTransform GetRootRt() { return _instance.Wrap.Transform; }
    /// <summary>Update layout.</summary>
    public static void Update() {
      if(_instance == null) _instance = new UiRoot();
      _instance.UpdateLayout();
    }
    void UpdateLayout() {
      _showDirty = false;
      ProcessVisibility();
      UpdateComponents();
      PreRender();
      // Process Width values
      ProcessWidth(Width);
      // Process X values
      ProcessX();
      // Process Height values
      ProcessHeight(Height);
      // Process Y values
      ProcessY();
      // Apply changes to children
      ApplyProcessing(ui.q.helpers.Mx.Identity);
    }
    protected override void OnConfigure(XWrap wrap) {
      var cr = wrap.Go.AddComponent<Canvas>();
      cr.renderMode = RenderMode.ScreenSpaceCamera;
      cr.worldCamera = _camera;
      cr.planeDistance = 50.0f;
      cr.sortingOrder = 2;
      wrap.Go.AddComponent<CanvasScaler>().referencePixelsPerUnit = 1.0f;
      wrap.Go.AddComponent<SRayCaster>().Camera = _camera;
    }
  }
}
