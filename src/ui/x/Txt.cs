/*
 * Factory methods that build styled text objects, each call allocating a new XTxt from a text
 * value, a width, a height, a TxtPreset, a TextMeshPro alignment, a layout mode and two doubles,
 * sometimes followed by a z value and a flag. Many styles exist twice, once taking Prop<L> and
 * once taking a plain L, and the two pass the same arguments, so a style change usually has to be
 * made in both. Block-layout factories pass 0.0 for both doubles. The CoreCritDamage, CoreHealth,
 * CoreDamage, CoreDodge and PvpName factories use Layout.Fixed and forward caller-supplied x, y
 * and z. Nothing is cached between calls.
 */
using UnityEngine;
using TMPro;
using system.localization;
using ui.q.raw.txt;
using ui.q.types;
using ui.x.iface;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.x {
  /// <summary>
  /// Width arguments fall back through ??. Left, Center and Right variants use U.Parent when width
  /// is null, while Accent, AhoyAccent and the multiline styles use U.Default. For example,
  /// AccentLeft(t) and AccentLeft(t, null) both resolve to U.Parent.
  /// </summary>
  public static class Txt {
    /// <returns>Load from txt.Header</returns>
    public static IObj Header(Prop<L> text) {
      // Fills U.Parent width and aligns CaplineRight at a fixed height of 40. It is the only
      // Header factory that does not use U.Default width.
      return new XTxt(
        text, U.Parent,   (U)40.0,
        TxtPreset.Header, TextAlignmentOptions.CaplineRight, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Header</returns>
    public static IObj HeaderMissionGoal(Prop<L> text) {
      // Same preset and 40 height as Header, but with U.Default width and centred Capline
      // alignment. The L overload further down passes identical arguments.
      return new XTxt(
        text, U.Default,  (U)40.0,
        TxtPreset.Header, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Header</returns>
    public static IObj HeaderPlayerLvl(Prop<L> text) {
      // Uses the HeaderPlayerLvl preset, with the same width, height and alignment as
      // HeaderMissionGoal.
      return new XTxt(
        text, U.Default,  (U)40.0,
        TxtPreset.HeaderPlayerLvl, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentMultilineCenter(Prop<L> text, U width, U height = null) {
      // The caller must supply width; only height falls back, to U.Default. For example, passing
      // (U)300.0 with no height gives a 300-wide, default-height block whose text is centred on
      // the midline.
      return new XTxt(
        text, width,      height ?? U.Default,
        TxtPreset.Accent, TextAlignmentOptions.Midline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj Accent(this Prop<L> text) {
      // As an extension, text.Accent() on a Prop<L> resolves here. Unlike the L overload it
      // accepts no width and always passes U.Default.
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentLeft(Prop<L> text, U width = null) {
      // A null width becomes U.Parent, and CaplineLeft then places the text at the left of that
      // width.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.CaplineLeft, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent with ellipsis</returns>
    public static IObj AccentLeftEllipsis(Prop<L> text, U width = null) {
      // Identical to AccentLeft except for the trailing 1 and true. Every Ellipsis factory passes
      // these same two values in the same slots.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.CaplineLeft, Layout.Block, 0.0, 0.0, 1, true
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentCenter(Prop<L> text, U width = null) {
      // Centred counterpart of AccentLeft. It still defaults width to U.Parent, whereas Accent
      // defaults to U.Default.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentRight(this Prop<L> text, U width = null) {
      // Extension form of the right-aligned Accent style, with the same U.Parent fallback as
      // AccentLeft.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.CaplineRight, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Normal</returns>
    public static IObj Normal(Prop<L> text) {
      // Plain Normal style at U.Default width and height 28, the most common height in this class.
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.Normal, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyYellow</returns>
    public static IObj AhoyYellow(Prop<L> text) {
      // Same arguments as Normal except for the AhoyYellow preset.
      return new XTxt(
        text, U.Default,      (U)28.0,
        TxtPreset.AhoyYellow, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyYellow</returns>
    public static IObj AhoyYellowRight(this Prop<L> text) {
      // Width is always U.Parent here and cannot be overridden, unlike the Accent Right variants,
      // which take an optional width.
      return new XTxt(
        text, U.Parent,         (U)28.0,
        TxtPreset.AhoyYellow, TextAlignmentOptions.CaplineRight, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyAccent</returns>
    public static IObj AhoyAccent(this Prop<L> text) {
      // Prop<L> extension with no width parameter; the L overload below accepts an optional width
      // instead.
      return new XTxt(
        text, U.Default, (U)28.0,
        TxtPreset.AhoyAccent, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.BtnGreen</returns>
    public static IObj BtnGreen(Prop<L> text) {
      // Button presets (BtnGreen, BtnBlue, BtnDisabled) share Normal's size and alignment and
      // differ only in preset.
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.BtnGreen, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.BtnBlue</returns>
    public static IObj BtnBlue(Prop<L> text) {
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.BtnBlue, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.BtnDisabled</returns>
    public static IObj BtnDisabled(Prop<L> text) {
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.BtnDisabled, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.SkillAmount</returns>
    public static IObj SkillAmount(Prop<L> text) {
      // Only a Prop<L> form exists for SkillAmount.
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.SkillAmount, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.CoreAttr</returns>
    public static IObj CoreAttr(Prop<L> text, int z = 1, int zIndex = 1) {
      // Builds Block layout at zero coordinates with the CoreAttr preset, the same arguments
      // EquipAmount passes.
      return new XTxt(
        text, U.Default,
        (U)28.0, TxtPreset.CoreAttr, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.CoreCritDamage</returns>
    public static IObj CoreCritDamage(Prop<L> text, double x, double y, int z) {
      // Fixed layout forwards x and y as the two doubles, and z follows them as the ninth
      // argument.
      return new XTxt(
        text, U.Default,
        (U)28.0, TxtPreset.CoreCritDamage, TextAlignmentOptions.Capline, Layout.Fixed,
        x, y, z
      );
    }
    /// <returns>Load from txt.CoreHealth</returns>
    public static IObj CoreHealth(Prop<L> text, double x, double y, int z) {
      // Same shape as CoreCritDamage; only the preset differs.
      return new XTxt(
        text, U.Default,
        (U)28.0, TxtPreset.CoreHealth, TextAlignmentOptions.Capline, Layout.Fixed,
        x, y, z
      );
    }
    /// <returns>Load from txt.CoreAttr</returns>
    public static IObj EquipAmount(this Prop<L> text) {
      // Extension alias producing the CoreAttr style, so text.EquipAmount() and CoreAttr(text)
      // build matching objects.
      return new XTxt(
        text, U.Default,
        (U)28.0, TxtPreset.CoreAttr, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Preloader</returns>
    public static IObj Preloader(Prop<L> text, int z) {
      // Passes z as the ninth argument but omits the flag that the Ellipsis variants add.
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.Preloader, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0, z
      );
    }
    /// <returns>Load from txt.Preloader</returns>
    public static IObj PreloaderSmall(Prop<L> text, int z) {
      // Same preset and z handling as Preloader, with height 20 instead of 28.
      return new XTxt(
        text, U.Default,  (U)20.0,
        TxtPreset.Preloader, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0, z
      );
    }
    /// <returns>Load from txt.SmallerLight</returns>
    public static IObj SmallerLight(Prop<L> text) {
      // Height 20 pairs with SmallerDark below, which differs only in preset.
      return new XTxt(
        text, U.Default,      (U)20.0,
        TxtPreset.SmallerLight, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.LargeTimer</returns>
    public static IObj LargeTimer(Prop<L> text) {
      // Timer text uses the header height of 40 with its own preset. No L overload exists.
      return new XTxt(
        text, U.Default, (U)40.0,
        TxtPreset.LargeTimer, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Header</returns>
    public static IObj HeaderMissionGoal(L text) {
      // The overloads from here take a plain L. Where a Prop<L> twin exists above, the compiler
      // chooses between them by the argument's static type.
      return new XTxt(
        text, U.Default,  (U)40.0,
        TxtPreset.Header, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Header</returns>
    public static IObj HeaderPlayerLvl(L text) {
      return new XTxt(
        text, U.Default,  (U)40.0,
        TxtPreset.HeaderPlayerLvl, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.WindowTitle</returns>
    public static IObj WindowTitle(L text) {
      // Tallest fixed height in the class (60), spanning U.Parent width with centred Capline
      // alignment.
      return new XTxt(
        text, U.Parent,   (U)60.0,
        TxtPreset.WindowTitle, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentMultiline(L text, U width = null, U height = null) {
      // Both size arguments default to U.Default, and MidlineLeft aligns the text left on the
      // vertical middle.
      return new XTxt(
        text, width ?? U.Default,      height ?? U.Default,
        TxtPreset.Accent, TextAlignmentOptions.MidlineLeft, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentMultilineCenter(this L text, U width, U height = null) {
      // Extension twin of the Prop<L> AccentMultilineCenter, with width again required.
      return new XTxt(
        text, width,      height ?? U.Default,
        TxtPreset.Accent, TextAlignmentOptions.Midline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentMultilineGeoAligned(L text, U width = null, U height = null) {
      // Passes 1 and false explicitly, where the Ellipsis factories pass 1 and true, and uses
      // MidlineGeoAligned alignment.
      return new XTxt(
				text, width ?? U.Default, height ?? U.Default, TxtPreset.Accent,
				TextAlignmentOptions.MidlineGeoAligned, Layout.Block, 0.0, 0.0, 1, false
			);
    }
    /// <returns>Load from txt.Tab</returns>
    public static IObj Tab(L text) {
      // Tab preset at Normal's size and alignment.
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.Tab, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj Accent(this L text, U width = null) {
      // Unlike the Prop<L> Accent, this accepts a width, falling back to U.Default rather than
      // U.Parent.
      return new XTxt(
        text, width ?? U.Default,  (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentLeft(this L text, U width = null) {
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.CaplineLeft, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent with ellipsis</returns>
    public static IObj AccentLeftEllipsis(L text, U width = null) {
      // Plain-L twin of AccentLeftEllipsis with the same trailing 1 and true.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.CaplineLeft, Layout.Block, 0.0, 0.0, 1, true
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentCenter(this L text, U width = null) {
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Accent</returns>
    public static IObj AccentRight(L text, U width = null) {
      // Right-aligned Accent; a null width becomes U.Parent.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Accent, TextAlignmentOptions.CaplineRight, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Normal</returns>
    public static IObj Normal(L text) {
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.Normal, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Normal with multiline</returns>
    public static IObj NormalMultiline(L text, U width = null, U height = null) {
      // Same sizing rules as AccentMultiline but with the Normal preset.
      return new XTxt(
        text, width ?? U.Default,      height ?? U.Default,
        TxtPreset.Normal, TextAlignmentOptions.MidlineLeft, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Normal with multiline</returns>
    public static IObj NormalMultilineEllipsis(L text, U width, U height) {
      // Both width and height are required, since neither has a default. It adds the same trailing
      // 1 and true as the other Ellipsis variants.
      return new XTxt(
        text, width,      height,
        TxtPreset.Normal, TextAlignmentOptions.MidlineLeft, Layout.Block, 0.0, 0.0, 1, true
      );
    }
    /// <returns>Load from txt.Normal with multiline</returns>
    public static IObj NormalMultilineCenter(L text, U width, U height = null) {
      // Width is required; a null height becomes U.Default. The Prop<L> overload below is
      // identical.
      return new XTxt(
        text, width,      height ?? U.Default,
        TxtPreset.Normal, TextAlignmentOptions.Midline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Normal with multiline</returns>
    public static IObj NormalMultilineCenter(Prop<L> text, U width, U height = null) {
      return new XTxt(
        text, width,      height ?? U.Default,
        TxtPreset.Normal, TextAlignmentOptions.Midline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Normal</returns>
    public static IObj NormalLeft(this L text, U width = null) {
      // Extension form; a null width becomes U.Parent, and the text is aligned CaplineLeft.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Normal, TextAlignmentOptions.CaplineLeft, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.Normal with ellipsis</returns>
    public static IObj NormalLeftEllipsis(L text, U width = null) {
      // NormalLeft plus the trailing 1 and true.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Normal, TextAlignmentOptions.CaplineLeft, Layout.Block, 0.0, 0.0, 1, true
      );
    }
    /// <returns>Load from txt.Normal</returns>
    public static IObj NormalRight(L text, U width = null) {
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.Normal, TextAlignmentOptions.CaplineRight, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyVictory</returns>
    public static IObj AhoyVictory(L text) {
      // Victory and defeat styles share height 56 and Capline alignment and differ only in preset.
      return new XTxt(
        text, U.Default,      (U)56.0,
        TxtPreset.AhoyVictory, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyDefeat</returns>
    public static IObj AhoyDefeat(L text) {
      return new XTxt(
        text, U.Default, (U)56.0,
        TxtPreset.AhoyDefeat, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyYellow</returns>
    public static IObj AhoyYellow(L text) {
      return new XTxt(
        text, U.Default,      (U)28.0,
        TxtPreset.AhoyYellow, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyYellow</returns>
    public static IObj AhoyYellowRight(L text) {
      // Plain-L twin of AhoyYellowRight, with the width again fixed at U.Parent.
      return new XTxt(
        text, U.Parent,         (U)28.0,
        TxtPreset.AhoyYellow, TextAlignmentOptions.CaplineRight, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyAccent</returns>
    public static IObj AhoyAccent(this L text, U width = null) {
      // Extension form with an optional width that falls back to U.Default.
      return new XTxt(
        text, width ?? U.Default, (U)28.0,
        TxtPreset.AhoyAccent, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyAccent</returns>
    public static IObj AhoyAccentLeft(L text, U width = null) {
      // The AhoyAccent Left, LeftEllipsis and Right variants follow the Accent pattern: a U.Parent
      // width fallback plus alignment, with the Ellipsis form adding 1 and true.
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.AhoyAccent, TextAlignmentOptions.CaplineLeft, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyAccent (ellipsised)</returns>
    public static IObj AhoyAccentLeftEllipsis(L text, U width = null) {
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.AhoyAccent, TextAlignmentOptions.CaplineLeft, Layout.Block, 0.0, 0.0, 1, true
      );
    }
    /// <returns>Load from txt.AhoyAccent</returns>
    public static IObj AhoyAccentRight(L text, U width = null) {
      return new XTxt(
        text, width ?? U.Parent, (U)28.0,
        TxtPreset.AhoyAccent, TextAlignmentOptions.CaplineRight, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyNormal</returns>
    public static IObj AhoyNormal(L text) {
      return new XTxt(
        text, U.Default,    (U)28.0,
        TxtPreset.AhoyNormal, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoySmall</returns>
    public static IObj AhoySmall(L text) {
      // The only factory using TextAlignmentOptions.Bottom; its height stays at 28.
      return new XTxt(
        text, U.Default, (U)28.0,
        TxtPreset.AhoySmall, TextAlignmentOptions.Bottom, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.AhoyNormal with multiline</returns>
    public static IObj AhoyNormalMultiline(L text, U width = null, U height = null) {
      // Multiline AhoyNormal; both sizes default to U.Default and the text is aligned MidlineLeft.
      return new XTxt(
        text, width ?? U.Default,        height ?? U.Default,
        TxtPreset.AhoyNormal, TextAlignmentOptions.MidlineLeft, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.BtnGreen</returns>
    public static IObj BtnGreen(L text) {
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.BtnGreen, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.BtnBlue</returns>
    public static IObj BtnBlue(L text) {
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.BtnBlue, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.BtnRed</returns>
    public static IObj BtnRed(L text) {
      // BtnRed exists only as an L overload.
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.BtnRed, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.BtnDisabled</returns>
    public static IObj BtnDisabled(L text) {
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.BtnDisabled, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.MapText</returns>
    public static IObj MapText(L text) {
      return new XTxt(
        text, U.Default,  (U)28.0,
        TxtPreset.MapText, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <summary>
    /// Spans U.Parent width with a U.Default height instead of a fixed number, aligned MidlineLeft.
    /// </summary>
    public static IObj Comment(L text) {
      return new XTxt(
        text, U.Parent, U.Default, 
        TxtPreset.Comment, TextAlignmentOptions.MidlineLeft, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.CoreAttr</returns>
    public static IObj CoreAttr(L text, int z = 1) {
      // The z parameter is not passed to XTxt; the object is built with Block layout at zero
      // coordinates.
      return new XTxt(
        text, U.Default, 
        (U)28.0, TxtPreset.CoreAttr, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.CoreDamage</returns>
    public static IObj CoreDamage(L text, double x, double y, int z = 1, int? zIndex = null) {
      // zIndex overrides z when given. For example, CoreDamage(t, 10, 20) passes z = 1, and
      // CoreDamage(t, 10, 20, 3, 7) passes 7.
      return new XTxt(
        text, U.Default, 
        (U)28.0, TxtPreset.CoreDamage, TextAlignmentOptions.Capline, Layout.Fixed,
        x, y, zIndex ?? z
      );
    }
    /// <returns>Load from txt.CoreCritDamage</returns>
    public static IObj CoreCritDamage(L text, double x, double y, int z = 1) {
      // Fixed layout with caller x, y and a z that defaults to 1.
      return new XTxt(
        text, U.Default, 
        (U)28.0, TxtPreset.CoreCritDamage, TextAlignmentOptions.Capline, Layout.Fixed,
        x, y, z
      );
    }
    /// <returns>Load from txt.CoreHealth</returns>
    public static IObj CoreHealth(L text, double x, double y, int z = 1) {
      return new XTxt(
        text, U.Default, 
        (U)28.0, TxtPreset.CoreHealth, TextAlignmentOptions.Capline, Layout.Fixed,
        x, y, z
      );
    }
    /// <returns>Load from txt.CoreAttr</returns>
    public static IObj EquipAmount(this L text) {
      return new XTxt(
        text, U.Default, 
        (U)28.0, TxtPreset.CoreAttr, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.CoreDodge</returns>
    public static IObj CoreDodge(L text, double x, double y, int z = 1) {
      // Dodge style shares the Fixed-layout shape of CoreDamage but has no zIndex override.
      return new XTxt(
        text, U.Default, 
        (U)28.0, TxtPreset.CoreDodge, TextAlignmentOptions.Capline, Layout.Fixed, x, y, z
      );
    }
    /// <returns>Load from txt.Version</returns>
    public static IObj Version(L text) {
      // Smallest fixed height in the class, 14.
      return new XTxt(
        text, U.Default,  (U)14.0,
        TxtPreset.Version, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.SmallerLight</returns>
    public static IObj SmallerLight(L text) {
      return new XTxt(
        text, U.Default,      (U)20.0,
        TxtPreset.SmallerLight, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.SmallerDark</returns>
    public static IObj SmallerDark(L text) {
      return new XTxt(
        text, U.Default,      (U)20.0,
        TxtPreset.SmallerDark, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
    /// <returns>Load from txt.SpinnerText</returns>
    public static IObj SpinnerText(L text) {
      // Height 24 sits between the 20 of the smaller styles and the 28 used by most others.
      return new XTxt(
        text, U.Default, (U)24.0,
        TxtPreset.SpinnerText, TextAlignmentOptions.Capline, Layout.Block, 0.0, 0.0
      );
    }
   /// <summary>
   /// blue selects PvpBlue, otherwise PvpOrange. The first double is fixed at 0.0, so only y and z
   /// come from the caller, at height 56.
   /// </summary>
   public static IObj PvpName(L text, bool blue, double y, int z) {
     return new XTxt(
       text, U.Default, (U)56.0,
       blue ? TxtPreset.PvpBlue : TxtPreset.PvpOrange,
       TextAlignmentOptions.Capline, Layout.Fixed, 0.0, y, z
     );
   }
  }
}
