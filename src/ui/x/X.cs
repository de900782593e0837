using System;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using ui.q.types;
using ui.x.core;
using ui.x.iface;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.x {

	/// <summary>
	/// A helper class that lets you create UI Elements.
	/// It always returns an IEl
	/// </summary>
	public static class X {
        #region Divs

        /// <summary>
        /// Create a block div that conditionally draws its children, and allows you to specify the padding that those
        /// children will be drawn with.
        /// </summary>
        public static IObj Div(
            Prop<bool> show,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            int z = 1, string id = null, IObj children = null
        ) =>
            new XObj(
                show,
                width ?? U.Content,    height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, scaleX, scaleY, 0, 1, z,
                alignment ?? Anchor.Middle,
                id ?? "[Div]", false
            )[children];

        /// <summary>
        /// Create a block Div representing a block element.
        /// Does not draw itself.
        /// </summary>
        [OverloadResolutionPriority(1)]
        public static IObj Div(
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            int z = 1, string id = null,
            // the same settings under the names some callers use
            Prop<bool> vis = null, U on = null, U p = null, U content = null, Anchor anchor = null,
            double left = 0, double right = 0, double top = 0, double bottom = 0, double xpad = 0,
            int? zIndex = null, int? level = null, IObj children = null, Anchor anchorSelf = null
        ) =>
            vis != null
                ? Div(vis, width ?? on ?? p, height ?? content, padL + left + xpad, padR + right + xpad, padT + top,
                    padB + bottom, alignment ?? anchor ?? anchorSelf, scaleX, scaleY, zIndex ?? level ?? z, id)[children]
                : new XObj(
                    width ?? on ?? p ?? U.Content,    height ?? content ?? U.Content,
                    padL + left + xpad, padR + right + xpad, padT + top, padB + bottom,
                    Layout.Block,
                    Anchor.Middle, 0, 0, scaleX, scaleY, 0, 1, zIndex ?? level ?? z,
                    alignment ?? anchor ?? anchorSelf ?? Anchor.Middle,
                    id ?? "[Div]", false
                )[children];

        /// <summary>
        /// Create a fixed position Div that lets us position ourselves over the screen outside of the element's normal hierarchical position.
        /// </summary>
        public static IObj DivFixed(
            U width = null, U height = null,
            Anchor anchor = null, double x = 0, double y = 0,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            int z = 1, double opacity = 1, string id = null,
            // the same settings under the names some callers use
            Anchor crossAnchor = null, double left = 0, double top = 0, double xpad = 0, double ypad = 0, double yy = 0,
            int? level = null, IObj children = null
        ) =>
            new XObj(
                width ?? U.Content,    height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Fixed,
                anchor ?? crossAnchor ?? Anchor.Middle, x + left + xpad, y + top + ypad + yy, 1, 1, 0, opacity, level ?? z,
                Anchor.Middle,
                id ?? "[FDiv]", false
            )[children];

        /// <summary>
        /// Create a horizontal div that conditionally draws its children, and allows you to specify the padding that those
        /// children will be drawn with.
        /// </summary>
        public static IObj HDiv(
            Prop<bool> show,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            double padX = 0,
            Anchor alignment = null,
            int z = 1, string id = null,
            double spacingX = 0
        ) =>
            new XhDiv(
                show,
                width ?? U.Content,    height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
                alignment ?? Anchor.Middle, padX + spacingX,
                id ?? "[HDiv]"
            );

        /// <summary>
        /// Create a horizontal div, Div representing a block element
        /// Does not draw itself.
        /// </summary>
        [OverloadResolutionPriority(1)]
        public static IObj HDiv(
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            double padX = 0,
            Anchor alignment = null,
            int z = 1, string id = null,
            // the same settings under the names some callers use; send pads all four sides
            Prop<bool> vis = null, U on = null, U p = null, U onParent = null, U h = null, U content = null,
            double spacing = 0, double spacingX = 0, double gap = 0, double pad = 0, double currency = 0, double spacer = 0,
            double left = 0, double right = 0, double top = 0, double bottom = 0, double send = 0,
            double pl = 0, double pr = 0, double pt = 0, double pb = 0,
            Anchor anchor = null, Anchor anchorContent = null, Anchor childAnchor = null,
            int? zIndex = null, int? childrenSide = null
        ) =>
            vis != null
                ? HDiv(vis, width ?? on ?? p, height ?? onParent ?? h ?? content,
                    padL + left + send + pl, padR + right + send + pr, padT + top + send + pt, padB + bottom + send + pb,
                    padX + spacing + spacingX + gap + pad + currency + spacer,
                    alignment ?? anchor ?? anchorContent ?? childAnchor, zIndex ?? childrenSide ?? z, id)
                : new XhDiv(
                    width ?? on ?? p ?? U.Content,    height ?? onParent ?? h ?? content ?? U.Content,
                    padL + left + send + pl, padR + right + send + pr, padT + top + send + pt, padB + bottom + send + pb,
                    Layout.Block,
                    Anchor.Middle, 0, 0, 1, 1, 0, 1, zIndex ?? childrenSide ?? z,
                    alignment ?? anchor ?? anchorContent ?? childAnchor ?? Anchor.Middle,
                    padX + spacing + spacingX + gap + pad + currency + spacer,
                    id ?? "[HDiv]"
                );

        /// <summary>
        /// Create a fixed position horizontal div, allows us to position ourselves over the screen outside of the element's normal hierarchical position.
        /// </summary>
        public static IObj HDivFixed(
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0, double padX = 0,
            Anchor anchor = null, double x = 0, double y = 0,
            int z = 1, 
            Anchor alignment = null,
            double bottom = 0
        ) => new XhDiv(
            width ?? U.Content, height ?? U.Content,
            padL, padR, padT, padB + bottom,
            Layout.Fixed,
            anchor ?? Anchor.Middle, x, y, 1, 1, 0, 1, z,
            alignment ?? Anchor.Middle,
            padX,
            "[HDiv]"
        );

        /// <summary>
        /// Create a vertical Div that conditionally draws its children, and allows you to specify the padding that those children will be drawn with.
        /// </summary>
        /// <param name="show">'Prop' of type bool, where its inner value is used to conditionally draw its children.</param>
        /// <param name="width">'Prop' of type U that determines this div's width.</param>
        /// <param name="height">'Prop' of type U that determines this div's height</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this div.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this div.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this div.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this div.</param>
        /// <param name="padY">'double' Indicates the space of padding above and below the children elements inside this vertical div.</param>
        /// <param name="alignment">'Anchor' Determines how elements will be vertically/horizontally aligned drawn.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="scaleX">'double' Determines this element's scale in the horizontal.</param>
        /// <param name="scaleY">'double' Determines this element's scale in the vertical.</param>
        /// <param name="z">'int' Determines where this element will be rendered in "Z space"; typically nested elements will using this value to indicate their proper rendering position.</param>
        /// <param name="id">'string' Used as our element's name in the editor.</param>
        /// <returns>An IEl that conditionally draws its children, vertically, indented by padding values</returns>
        public static IObj VDiv(
            Prop<bool> show,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            double padY = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            int z = 1, string id = null,
            double spacing = 0, double gap = 0, double pad = 0, double currency = 0
        ) =>
            new XvDiv(
                show,
                width ?? U.Content,    height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, scaleX, scaleY, 0, 1, z,
                alignment ?? Anchor.Middle, padY + spacing + gap + pad + currency,
                id ?? "[VDiv]"
            );

        /// <summary>
        /// Create a vertical Div, representing a block element; drawing itself, and its children according to its width, height, and padding settings.
        /// </summary>
        /// <param name="width">'Prop' of type U that determines this div's width.</param>
        /// <param name="height">'Prop' of type U that determines this div's height</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this div.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this div.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this div.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this div.</param>
        /// <param name="padY">'double' Indicates the space of padding above and below the children elements inside this vertical div.</param>
        /// <param name="alignment">'Anchor' Determines how elements will be vertically/horizontally aligned drawn.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="scaleX">'double' Determines this element's scale in the horizontal.</param>
        /// <param name="scaleY">'double' Determines this element's scale in the vertical.</param>
        /// <param name="z">'int' Determines where this element will be rendered in "Z space"; typically nested elements will using this value to indicate their proper rendering position.</param>
        /// <param name="id">'string' Used as our element's name in the editor.</param>
        ///<returns>An IEl that draws its children vertically, indented by some padding amounts.</returns>
        [OverloadResolutionPriority(1)]
        public static IObj VDiv(
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            double padY = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            int z = 1, string id = null,
            // the same settings under the names some callers use
            U on = null, U p = null, U onParent = null, U content = null,
            double spacing = 0, double spacingY = 0, double gap = 0, double pad = 0, double currency = 0, double oy = 0,
            double spacer = 0, double pl = 0, double pr = 0, double pt = 0, double pb = 0, double padBottom = 0,
            Anchor anchor = null, Anchor alignContent = null, Anchor childAnchor = null,
            double? rows = null, double? childPivot = null, double? rowMet = null, double? colMet = null,
            double? childProportions = null, int? childrenSide = null
        ) =>
            new XvDiv(
                width ?? on ?? p ?? U.Content,    height ?? onParent ?? content ?? U.Content,
                padL + pl, padR + pr, padT + pt, padB + pb + padBottom,
                Layout.Block,
                Anchor.Middle, 0, 0, rows ?? childPivot ?? scaleX, rowMet ?? colMet ?? childProportions ?? scaleY, 0, 1,
                childrenSide ?? z,
                alignment ?? anchor ?? alignContent ?? childAnchor ?? Anchor.Middle,
                padY + spacing + spacingY + gap + pad + currency + oy + spacer,
                id ?? "[VDiv]"
            );

        /// <summary>
        /// Create a fixed position vertical div, allowing us to position it over the screen regardless of its position within the hierarchy.
        /// </summary>
        public static IObj VDivFixed(
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            double padY = 0,
            Anchor anchor = null, double x = 0, double y = 0,
            Anchor alignment = null,
            int z = 1, string id = null
        ) =>
            new XvDiv(
                width ?? U.Content,    height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Fixed,
                anchor ?? Anchor.Middle, x, y, 1, 1, 0, 1, z,
                alignment, padY,
                id ?? "[VDiv]"
            );

        #endregion Divs

        #region Images

        /// <summary>
        /// Create an image element which loads an image file using the CF object's FileServices. 
        /// The image is always drawn at its native width and height.
        /// The element draws itself conditionally depending on show.
        /// </summary>
        public static IImg Img(
            Prop<string> assetKey,
            Prop<bool> show,
            double angle = 0, int z = 1
        ) => new XImg(
            assetKey,
            show,
            U.Default, U.Default,
            0, 0, 0, 0,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, angle, 1, z,
            Anchor.Middle,
            "[Img]",
            ImageMode.Simple
        );

        /// <summary>
        /// Create an image element which loads an image file using the CF object's FileServices. 
        /// The image is always drawn at its native width & height.
        /// </summary>
        public static IImg Img(
            Prop<string> assetKey,
            double angle = 0, int z = 1,
            int? zOfs = null
        ) => new XImg(
            assetKey,
            U.Default, U.Default,
            0, 0, 0, 0,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, angle, 1, zOfs ?? z,
            Anchor.Middle,
            "[Img]",
            ImageMode.Simple
        );

        /// <summary>
        /// Similar to the other Img, but emits its own assetKey
        /// </summary>
        public static IImg Img(
            string assetKey,
            Prop<bool> show,
            double angle = 0, int z = 1,
            int? zOfs = null, double rot = 0
        ) => new XImg(
            assetKey,
            show,
            U.Default, U.Default,
            0, 0, 0, 0,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, angle + rot, 1, zOfs ?? z,
            Anchor.Middle,
            "[Img]",
            ImageMode.Simple
        );

        /// <summary>
        /// Similar to the other Img, but emit's its own assetKey
        /// </summary>
        public static IImg Img(
            string assetKey,
            double angle = 0, int z = 1,
            int? zOfs = null, int? image = null, int? level = null, Prop<bool> vis = null
        ) => vis != null ? Img(assetKey, vis, angle, zOfs ?? image ?? level ?? z) : new XImg(
            assetKey,
            U.Default, U.Default,
            0, 0, 0, 0,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, angle, 1, zOfs ?? image ?? level ?? z,
            Anchor.Middle,
            "[Img]",
            ImageMode.Simple
        );

        /// <summary>
        /// Create a positioned image element.  The image is loaded via FileServices.
        /// The image is always drawn at its native width & height.
        /// This element will effectively "Float" or position itself, and is independent from its parent div.
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines what Image is drawn.</param>
        /// <param name="show">'Prop' of type bool, used to conditionally visually draw our image.</param>
        /// <param name="width">'U' Determines our width</param>
        /// <param name="height">'U' Determines our height</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this div.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this div.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this div.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this div.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="alignment">'Anchor' Determines how elements will be vertically and/or horizontally aligned/drawn.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="x">'double' Specifies how far left or right this element positions itself in the viewport. Analogous to "Left/Right" CSS rules.</param>
        /// <param name="y">'double' Specifies how far up or down this element positions itself in the viewport. Analogous to "Bottom/Top" CSS rules.</param>
        /// <param name="scaleX">'double' Determines this element's scale in the horizontal.</param>
        /// <param name="scaleY">'double' Determines this element's scale in the vertical.</param>
        /// <param name="angle">'double' Specifies the angle at which this element should be rotated, in degrees.</param>
        /// <param name="z">'int' Determines where this element will be rendered in "Z space"; typically nested elements will using this value to indicate their proper rendering position.</param>
        /// <param name="id">'string' Used as our element's name in the editor.</param>        
        public static IImg ImgFixed(
            Prop<string> assetKey,
            Prop<bool> show,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor anchor = null, Anchor alignment = null,
            double x = 0, double y = 0,
            double scaleX = 1, double scaleY = 1, double angle = 0,
            int z = 1,
            string id = null
        ) =>
            new XImg(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Fixed,
                anchor, x, y, scaleX, scaleY, angle, 1, z,
                alignment,
                id ?? "[ImgFx]",
                ImageMode.Simple
            );

        /// <summary>
        /// Similar to the other ImgFixed, but emits its own assetKey.  The image is loaded via FileServices.
        /// </summary>
        public static IImg ImgFixed(
            Prop<string> assetKey,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor anchor = null, Anchor alignment = null,
            double x = 0, double y = 0,
            double scaleX = 1, double scaleY = 1, double angle = 0,
            int z = 1,
            string id = null,
            // the same settings under the names some callers use
            int? anchorStretch_H = null
        ) =>
            new XImg(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Fixed,
                anchor, x, y, scaleX, scaleY, angle, 1, anchorStretch_H ?? z,
                alignment,
                id ?? "[ImgFx]",
                ImageMode.Simple
            );

        /// <summary>
        /// Similar to the other ImgFixed, but emits its own assetKey.  The image is loaded via FileServices.
        /// </summary>
        public static IImg ImgFixed(
            string assetKey,
            Prop<bool> show,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor anchor = null, Anchor alignment = null,
            double x = 0, double y = 0,
            double scaleX = 1, double scaleY = 1, double angle = 0,
            int z = 1,
            string id = null,
            // the same settings under the names some callers use
            Anchor anchorMax = null, Anchor alignContent = null, Anchor crossAnchor = null,
            Anchor markerType = null, Anchor anchorCenter = null, double right = 0, double anchorX = 0, double xpad = 0, double top = 0, double anchorY = 0, double pad = 0, int? zOfs = null, int? priority = null
        ) =>
            new XImg(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                padL + pad, padR + pad, padT + pad, padB + pad,
                Layout.Fixed,
                anchor ?? anchorMax ?? alignContent ?? crossAnchor ?? markerType ?? anchorCenter,
                x + right + anchorX + xpad,
                y + top + anchorY,
                scaleX, scaleY, angle, 1, zOfs ?? priority ?? z,
                alignment,
                id ?? "[ImgFx]",
                ImageMode.Simple
            );


        /// <summary>
        /// Similar to the other ImgFixed, but emits its own assetKey.  The image is loaded via FileServices.
        /// </summary>
        public static IImg ImgFixed(
            string assetKey,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor anchor = null, Anchor alignment = null,
            double x = 0, double y = 0,
            double scaleX = 1, double scaleY = 1, double angle = 0,
            int z = 1,
            string id = null,
            // the same settings under the names some callers use
            Anchor anchorMax = null, Anchor alignContent = null, Anchor anchorOut = null, Anchor crossAnchor = null,
            Anchor markerType = null, Anchor anchorSelf = null, Anchor ra = null,
            Anchor anchorParent = null, U w = null, U h = null, double? relWidth = null, double? relHeight = null,
            double left = 0, double right = 0, double posX = 0, double offX = 0, double markerX = 0, double marginRight = 0, double pl = 0, double pr = 0,
            double top = 0, double bottom = 0, double posY = 0, double offY = 0, double markerY = 0,
            double ypad = 0, double marginTop = 0, double pt = 0, double offTop = 0,
            int? zOfs = null, int? zIndex = null, int? anchorStretch_H = null, params IObj[] children
        ) =>
            (IImg) new XImg(
                assetKey,
                width ?? w ?? U.Default, height ?? h ?? U.Default,
                padL, padR, padT + offTop, padB,
                Layout.Fixed,
                anchor ?? anchorMax ?? alignContent ?? anchorOut ?? crossAnchor ?? markerType ?? anchorSelf ?? ra,
                x + left + right + posX + offX + markerX + marginRight + pl + pr,
                y + top + bottom + posY + offY + markerY + ypad + marginTop + pt,
                relWidth ?? scaleX, relHeight ?? scaleY, angle, 1, zOfs ?? zIndex ?? anchorStretch_H ?? z,
                alignment ?? anchorParent,
                id ?? "[ImgFx]",
                ImageMode.Simple
            )[children];
        /// <summary>
        /// Create a sliced image element.  The image is loaded via FileServices.
        /// </summary>
        public static IImg ImgSliced(
            Prop<string> assetKey,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            int z = 1,
            string id = null
        ) =>
            new XImg(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
                alignment,
                id ?? "[ImgS]",
                ImageMode.Sliced
            );
        /// <summary>
        /// Create a sliced image element.  The image is loaded via FileServices.
        /// </summary>
        public static IImg ImgSliced(
            string assetKey,
            Prop<bool> show,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            int z = 1,
            string id = null
        ) =>
            new XImg(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
                alignment,
                id ?? "[ImgS]",
                ImageMode.Sliced
            );

        /// <summary>
        /// Create a sliced image element.  The image is loaded via FileServices.
        /// </summary>
        public static IImg ImgSliced(
            string assetKey,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            int z = 1,
            string id = null,
            U fixedWidth = null, double padTop = 0, double padBottom = 0, double pb = 0,
            double left = 0, double top = 0, double right = 0, double bottom = 0
        ) =>
            new XImg(
                assetKey,
                width ?? fixedWidth ?? U.Default, height ?? U.Default,
                padL + left, padR + right, padT + padTop + top, padB + padBottom + pb + bottom,
                Layout.Block,
                Anchor.Middle, 0, 0, scaleX, scaleY, 0, 1, z,
                alignment,
                id ?? "[ImgS]",
                ImageMode.Sliced
            );

        /// <summary>
        /// Similar to the other ImgFixed, but emits its own assetKey.  The image is loaded via FileServices.
        /// </summary>
        public static IImg ImgSlicedFixed(
            string assetKey,
            Prop<bool> show,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor anchor = null,
            double x = 0, double y = 0,
            double scaleX = 1, double scaleY = 1,
            int z = 1)
            => new XImg(assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Fixed,
                anchor, x, y, scaleX, scaleY, 0, 1, z,
                Anchor.Middle,
                "[Img]",
                ImageMode.Sliced
                );
        
        /// <summary>
        /// Similar to the other ImgFixed, but emits its own assetKey.  The image is loaded via FileServices.
        /// </summary>
        public static IImg ImgSlicedFixed(
            string assetKey,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor anchor = null,
            double x = 0, double y = 0,
            double scaleX = 1, double scaleY = 1,
            int z = 1,
            // anchorSelf and alignment name where the image itself is placed; left/right/top/bottom offset it
            Anchor anchorSelf = null, Anchor alignment = null,
            double left = 0, double right = 0, double top = 0, double bottom = 0)
            => new XImg(assetKey,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Fixed,
                anchor ?? anchorSelf ?? alignment, x + left + right, y + top + bottom, scaleX, scaleY, 0, 1, z,
                Anchor.Middle,
                "[Img]",
                ImageMode.Sliced
            );

        /// <summary>
        /// Tiles source onto an area defined by width and height
        /// </summary>
        public static IImg ImgTiledFixed(
            string assetKey,
            U width = null, U height = null,
            Anchor anchor = null,
            double x = 0, double y = 0,
            double angle = 0,
            int z = 1,
            string id = null,
            double ypad = 0
        ) =>
            new XImg(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                0, 0, 0, 0,
                Layout.Fixed,
                anchor, x, y + ypad, 1, 1, angle, 1, z,
                Anchor.Middle,
                id ?? "[ImgFx]",
                ImageMode.Tiled
            );

        /// <summary>
        /// Create an image element which loads an image file using the CF object's FileServices.  Name refers to 'filling the source image from left to right'. 
        /// The image is drawn at its native width and height.
        /// Filled Image_2d.  the source image is drawn until the width of its rect meets a percentage of width.
        /// </summary>
        public static IImg ImgFilledLeft(
            string assetKey,
            U width = null, U height = null,
            int z = 1
        ) => new XImg(
            assetKey,
            width ?? U.Default, height ?? U.Default,
            0, 0, 0, 0,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
            Anchor.Middle,
            "[ImgFx]",
            ImageMode.FilledLeft
        );

        /// <summary>
        /// Filled Image_2d Where the source is used to graph the image to the right.
        /// </summary>
        public static IImg ImgFilledRight(
            string assetKey,
            U width = null, U height = null,
            int z = 1
        ) => new XImg(
            assetKey,
            width ?? U.Default, height ?? U.Default,
            0, 0, 0, 0,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
            Anchor.Middle,
            "[ImgFx]",
            ImageMode.FilledRight
        );

        /// <summary>
        /// Radial image filling!
        /// </summary>
        public static IImg ImgFilledRadial(
            string assetKey,
            U width = null, U height = null,
            int z = 1
        ) => new XImg(
            assetKey,
            width ?? U.Default, height ?? U.Default,
            0, 0, 0, 0,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
            Anchor.Middle,
            "[ImgFx]",
            ImageMode.SkillRadial
        );

        #endregion Images

        #region Buttons

        /// <summary>
        /// Create a Button_2d element which loads an image file using FileServices.
        /// Buttons specifically support basic events, like PointerDown, Up, Click, Enter, Exit.
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>
        /// <param name="show">'Prop' of type bool, this tells the XImg included within the button object, when to call Draw().</param>
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U'  Determines our elements width.</param>
        /// <param name="height">'U'  Determines our elements height.</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this element.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this element.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this element.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this element.</param>
        /// <param name="alignment">How elements will be drawn vertically/horizontally.
        ///     An 'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="z">'int' Determines where this element will be rendered in "Z space"; typically nested elements will using this value to indicate their proper rendering position.</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn Btn(
            Prop<string> assetKey,
            Prop<bool> show,
            UnityAction handler = null,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double opacity = 1,
            string id = "[Btn]",
            int z = 1,
            bool animate = false
        ) =>
            new XBtn(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, 1, 1, 0, opacity, z,
                alignment,
                id,
                ImageMode.Simple,
                handler,
                animate
            );

        /// <summary>
        /// Create a Button_2d element which loads an image file using FileServices.
        /// Button_2d's specifically support basic events, like 'PointerDown, PointerUp, PointerClick, PointerEnter, PointerExit.
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>        
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U'  Determines our elements width.</param>
        /// <param name="height">'U'  Determines our elements height.</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this element.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this element.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this element.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this element.</param>
        /// <param name="alignment">How elements will be drawn vertically/horizontally.
        ///     An 'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="z">'int' Determines where this element will be rendered in "Z space"; typically nested elements will using this value to indicate their proper rendering position.</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn Btn(
            Prop<string> assetKey,
            UnityAction handler = null,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double opacity = 1,
            string id = "[Btn]",
            int z = 1,
            bool animate = false
        ) =>
            new XBtn(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, 1, 1, 0, opacity, z,
                alignment,
                id,
                ImageMode.Simple,
                handler,
                animate
            );

        /// <summary>
        /// Create a Button_2d element which loads an image file using FileServices.  Essentially a bitmap button.
        /// Similar to other Btns, but emits its own assetKey and event handler when called
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>        
        /// <param name="show">'Prop' of type bool, this tells the XImg included within the button object, when to call Draw().</param>
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U'  Determines our elements width.</param>
        /// <param name="height">'U'  Determines our elements height.</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this element.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this element.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this element.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this element.</param>
        /// <param name="alignment">How elements will be drawn vertically/horizontally.
        ///     An 'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn Btn(
            string assetKey,
            Prop<bool> show,
            UnityAction handler = null,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double opacity = 1,
            string id = "[Btn]",
            int z = 1,
            bool animate = false,
            int? zOfs = null, bool handleInput = false
        ) =>
            new XBtn(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, 1, 1, 0, opacity, zOfs ?? z,
                alignment,
                id,
                ImageMode.Simple,
                handler,
                animate || handleInput
            );

        /// <summary>
        /// Create a Button_2d element which loads an image file using FileServices.  Essentially a bitmap button.
        /// Similar to other Btns, but emits its own assetKey and event handler when called
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U'  Determines our elements width.</param>
        /// <param name="height">'U'  Determines our elements height.</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this element.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this element.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this element.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this element.</param>
        /// <param name="alignment">How elements will be drawn vertically/horizontally.
        ///     An 'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn Btn(
            string assetKey,
            UnityAction handler = null,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double opacity = 1,
            string id = "[Btn]",
            int z = 1,
            bool animate = false,
            string content = null
        ) =>
            new XBtn(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, 1, 1, 0, opacity, z,
                alignment,
                content ?? id,
                ImageMode.Simple,
                handler,
                animate
            );

        /// <summary>
        /// Create a positioned (UI_Fixed) Button_2d element which loads an image file using FileServices.
        /// Button_2d elements support several events, like PointerDown, Up, Click, Enter, Exit.
        /// </summary>
        /// <param name="assetKey">'Prop' of type string, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>
        /// <param name="show">'Prop' of type bool, this tells the XImg included within the button object, when to call Draw().</param>
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U'  Determines our elements width.</param>
        /// <param name="height">'U'  Determines our elements height.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="x">'double' Specifies how far left or right this element positions itself in the viewport. Analogous to "Left/Right" CSS rules.</param>
        /// <param name="y">'double' Specifies how far up or down this element positions itself in the viewport. Analogous to "Bottom/Top" CSS rules.</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn BtnFixed(
            Prop<string> assetKey,
            Prop<bool> show,
            UnityAction handler = null,
            U width = null, U height = null,
            Anchor anchor = null,
            double x = 0, double y = 0,
            double opacity = 1, int z = 1,
            string id = null,
            bool animate = false
        ) =>
            new XBtn(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                0, 0, 0, 0,
                Layout.Fixed,
                anchor, x, y, 1, 1, 0, opacity, z,
                Anchor.Middle,
                id ?? "[BtnFx]",
                ImageMode.Simple,
                handler,
                animate
            );

        /// <summary>
        /// Create a positioned (UI_Fixed) Button_2d element which loads an image file using FileServices.
        /// Button_2d elements support several events, like PointerDown, Up, Click, Enter, Exit.
        /// </summary>
        /// <param name="assetKey">'Prop' of type string, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>        
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U'  Determines our elements width.</param>
        /// <param name="height">'U'  Determines our elements height.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="x">'double' Specifies how far left or right this element positions itself in the viewport. Analogous to "Left/Right" CSS rules.</param>
        /// <param name="y">'double' Specifies how far up or down this element positions itself in the viewport. Analogous to "Bottom/Top" CSS rules.</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn BtnFixed(
            Prop<string> assetKey,
            UnityAction handler = null,
            U width = null, U height = null,
            Anchor anchor = null,
            double x = 0, double y = 0,
            double opacity = 1, int z = 1,
            string id = null,
            bool animate = false
        ) =>
            new XBtn(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                0, 0, 0, 0,
                Layout.Fixed,
                anchor, x, y, 1, 1, 0, opacity, z,
                Anchor.Middle,
                id ?? "[BtnFx]",
                ImageMode.Simple,
                handler,
                animate
            );

        /// <summary>
        /// Create a positioned (UI_Fixed) Button_2d element which loads an image file using FileServices.
        /// Button_2d elements support several events, like PointerDown, Up, Click, Enter, Exit.
        /// </summary>
        /// <param name="assetKey">'Prop' of type string, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>
        /// <param name="show">'Prop' of type bool, this tells the XImg included within the button object, when to call Draw().</param>
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U'  Determines our elements width.</param>
        /// <param name="height">'U'  Determines our elements height.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="x">'double' Specifies how far left or right this element positions itself in the viewport. Analogous to "Left/Right" CSS rules.</param>
        /// <param name="y">'double' Specifies how far up or down this element positions itself in the viewport. Analogous to "Bottom/Top" CSS rules.</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn BtnFixed(
          string assetKey,
          Prop<bool> show,
          UnityAction handler = null,
          U width = null, U height = null,
          Anchor anchor = null,
          double x = 0, double y = 0,
          double opacity = 1, int z = 1,
          string id = null,
          bool animate = false
        ) =>
            new XBtn(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                0, 0, 0, 0,
                Layout.Fixed,
                anchor, x, y, 1, 1, 0, opacity, z,
                Anchor.Middle,
                id ?? "[BtnFx]",
                ImageMode.Simple,
                handler,
                animate
            );

        /// <summary>
        /// Create a positioned (UI_Fixed) Button_2d element which loads an image file using FileServices.  
        /// Button_2d elements support several events, like PointerDown, Up, Click, Enter, Exit.
        /// </summary>
        /// <param name="assetKey">'Prop' of type string, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>        
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U'  Determines our elements width.</param>
        /// <param name="height">'U'  Determines our elements height.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="x">'double' Specifies how far left or right this element positions itself in the viewport. Analogous to "Left/Right" CSS rules.</param>
        /// <param name="y">'double' Specifies how far up or down this element positions itself in the viewport. Analogous to "Bottom/Top" CSS rules.</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn BtnFixed(
          string assetKey,
          UnityAction handler = null,
          U width = null, U height = null,
          Anchor anchor = null,
          double x = 0, double y = 0,
          double opacity = 1, int z = 1,
          string id = null,
          bool animate = false,
          bool handleInput = false
        ) =>
            new XBtn(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                0, 0, 0, 0,
                Layout.Fixed,
                anchor, x, y, 1, 1, 0, opacity, z,
                Anchor.Middle,
                id ?? "[BtnFx]",
                ImageMode.Simple,
                handler,
                animate || handleInput
            );

        /// <summary>
        /// Create a sliced positioned Button_2d element which loads an image file using FileServices.
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>
        /// <param name="show">'Prop' of type bool, this tells the XImg included within the button object, when to call Draw().</param>
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U' Determines our elements width</param>
        /// <param name="height">'U' Determines our elements height</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this element.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this element.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this element.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this element.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="x">'double' Specifies how far left or right this element positions itself in the viewport. Analogous to "Left/Right" CSS rules.</param>
        /// <param name="y">'double' Specifies how far up or down this element positions itself in the viewport. Analogous to "Bottom/Top" CSS rules.</param>
        /// <param name="scaleX">'double' Determines this element's scale in the horizontal.</param>
        /// <param name="scaleY">'double' Determines this element's scale in the vertical.</param>
        /// <param name="alignment">How elements will be drawn vertically/horizontally.
        ///     An 'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn BtnSliced(
            string assetKey,
            Prop<bool> show,
            UnityAction handler = null,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            double opacity = 1,
            int z = 1,
            string id = null,
            bool animate = false,
            double marginBot = 0, double h = 0
        ) =>
            new XBtn(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB + marginBot + h,
                Layout.Block,
                Anchor.Middle, 0, 0, scaleX, scaleY, 0, opacity, z,
                alignment,
                id ?? "[Btn]",
                ImageMode.Sliced,
                handler,
                animate
            );

        /// <summary>
        /// Create a sliced Button_2d element which loads an image file using FileServices.
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>        
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="width">'U' Determines our elements width</param>
        /// <param name="height">'U' Determines our elements height</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this element.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this element.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this element.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this element.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="x">'double' Specifies how far left or right this element positions itself in the viewport. Analogous to "Left/Right" CSS rules.</param>
        /// <param name="y">'double' Specifies how far up or down this element positions itself in the viewport. Analogous to "Bottom/Top" CSS rules.</param>
        /// <param name="scaleX">'double' Determines this element's scale in the horizontal.</param>
        /// <param name="scaleY">'double' Determines this element's scale in the vertical.</param>
        /// <param name="alignment">How elements will be drawn vertically/horizontally.
        ///     An 'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn BtnSliced(
            string assetKey,
            UnityAction handler = null,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            double opacity = 1,
            int z = 1,
            string id = null,
            bool animate = false, bool isInputEnabled = false, int? level = null
        ) =>
            new XBtn(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Block,
                Anchor.Middle, 0, 0, scaleX, scaleY, 0, opacity, level ?? z,
                alignment,
                id ?? "[Btn]",
                ImageMode.Sliced,
                handler,
                animate || isInputEnabled
            );

        /// <summary>
        /// Create a sliced Fixed_position Button_2d element which loads an image file using FileServices.
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>
        /// <param name="show">'Prop' of type bool, this tells the XImg included within the button object, when to call Draw().</param>
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="x">'double' Specifies how far left or right this element positions itself in the viewport. Analogous to "Left/Right" CSS rules.</param>
        /// <param name="y">'double' Specifies how far up or down this element positions itself in the viewport. Analogous to "Bottom/Top" CSS rules.</param>
        /// <param name="width">'U' Determines our elements width</param>
        /// <param name="height">'U' Determines our elements height</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this element.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this element.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this element.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this element.</param>
        /// <param name="alignment">How elements will be drawn vertically/horizontally.
        ///     An 'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="scaleX">'double' Determines this element's scale in the horizontal.</param>
        /// <param name="scaleY">'double' Determines this element's scale in the vertical.</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn BtnSlicedFixed(
            string assetKey,
            Prop<bool> show,
            UnityAction handler = null,
            Anchor anchor = null,
            double x = 0, double y = 0,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            double opacity = 1,
            int z = 1,
            string id = null,
            bool animate = false)
            => new XBtn(
                assetKey,
                show,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Fixed,
                anchor, x, y, scaleX, scaleY, 0, opacity, z,
                alignment,
                id ?? "[Btn]",
                ImageMode.Sliced,
                handler,
                animate
            );

        /// <summary>
        /// Create a sliced Fixed_position Button_2d element which loads an image file using FileServices.
        /// </summary>
        /// <param name="assetKey">'Prop' of type String, File key.  Determines the assetImg drawn inside our button, like our Png button.</param>
        /// <param name="handler">'UnityAction' wrapper.  Wraps a Void delegate invoked when the event set fires.</param>
        /// <param name="anchor">The anchor point at which this element will position itself to.
        ///     'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="width">'U' Determines our elements width</param>
        /// <param name="height">'U' Determines our elements height</param>
        /// <param name="padL">'double' Indicates the width of the padding left of the elements drawn inside this element.</param>
        /// <param name="padR">'double' Indicates the width of the padding right of the elements drawn inside this element.</param>
        /// <param name="padT">'double' Indicates the width of the padding above the elements drawn inside this element.</param>
        /// <param name="padB">'double' Indicates the width of the padding below the elements drawn inside this element.</param>
        /// <param name="alignment">How elements will be drawn vertically/horizontally.
        ///     An 'Anchor' type is a five-item "Union Type/Sum Type/Choice Type", so it isn't a literal set of values; it is one of five different values</param>
        /// <param name="scaleX">'double' Determines this element's scale in the horizontal.</param>
        /// <param name="scaleY">'double' Determines this element's scale in the vertical.</param>
        /// <param name="opacity">Button_2d render opacity.  Typically used to create a 'disabled/enabled' visual effect on a button.</param>
        /// <param name="z">'int' Determines where this element will be rendered in Z space; typically nested elements will using this value to render</param>
        /// <param name="id">Button_2d name in the editor</param>
        /// <param name="animate">Grows the button while it is pressed.</param>
        /// <returns></returns>
        public static IBtn BtnSlicedFixed(
            string assetKey,
            UnityAction handler = null,
            Anchor anchor = null,
            double x = 0, double y = 0,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = null,
            double scaleX = 1, double scaleY = 1,
            double opacity = 1,
            int z = 1,
            string id = null,
            bool animate = false,
            IObj children = null)
            => (IBtn) new XBtn(
                assetKey,
                width ?? U.Default, height ?? U.Default,
                padL, padR, padT, padB,
                Layout.Fixed,
                anchor, x, y, scaleX, scaleY, 0, opacity, z,
                alignment,
                id ?? "[Btn]",
                ImageMode.Sliced,
                handler,
                animate
            )[children];



        #endregion Buttons

        #region Ani_UIElements

        /// <summary>
        /// Builds a fixed-position animation from config and an asset key. It has no width, height
        /// or padding arguments, and the alignment and scale are not set by the caller.
        /// </summary>
        public static IObj AniFixed(
            string assetKey,
            AniConfig config = null,
            Anchor anchor = null, double x = 0, double y = 0, int z = 1,
            AniConfig aniConfig = null, double yd = 0, double yy = 0, double left = 0, double top = 0, int? zIndex = null
        ) =>
            new XAni(
                config ?? aniConfig,
                Layout.Fixed,
                anchor, x + left, y + yd + yy + top, 1, 1, 0, 1, zIndex ?? z,
                "[Ani]",
                assetKey
            );

        #endregion Ani_UIElements

        #region Scrolls

        /// <summary>
        /// Creates a block scroll box. Width and height default to the parent, alignment to the top
        /// (a vertical list). Padding is zero, scale is 1, and z is 1.
        /// </summary>
        public static IScroll ScrollBox(U width = null, U height = null, Anchor alignment = null,
            U p = null, U content = null, Anchor childrenAnchor = null) =>
            new XScroll(
                width ?? p ?? U.Parent, height ?? content ?? U.Parent,
                0, 0, 0, 0,
                Layout.Block,
                Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                alignment ?? childrenAnchor ?? Anchor.MiddleTop,
                "[Sb]"
            );

        #endregion Scrolls

        #region Grids

        /// <summary>
        /// Creates a block grid laid out in nCols columns. Every child takes a childW by childH
        /// cell, separated by padX horizontally and padY vertically.
        /// </summary>
        public static IObj GridDiv(
            U width, U height,
            int nCols,
            double childW, double childH,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            double padX = 0, double padY = 0,
            Anchor alignment = null
        ) => new XGrid(
            width, height,
            padL, padR, padT, padB,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
            alignment,
            nCols, padX, padY, childW, childH,
            "[Grid]"
        );
        /// <summary>
        /// This is the vertical counterpart of GridDiv: it takes nRows instead of a column count.
        /// The cell size and spacing have the same meaning.
        /// </summary>
        public static IObj GridVDiv(
            U width, U height,
            int nRows,
            double childW, double childH,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            double padX = 0, double padY = 0,
            Anchor alignment = null
        ) => new XvGrid(
            width, height,
            padL, padR, padT, padB,
            Layout.Block,
            Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
            alignment,
            nRows, padX, padY, childW, childH,
            "[GridV]"
        );

        #endregion Grids

        #region Progress Bars

        /// <summary>
        /// Builds a loading bar from the splash assets. The clear track is drawn first, then an
        /// XProgressManager layered over it holds the full-state pieces, and value is passed to
        /// that manager.
        /// </summary>
        public static IObj MiniPreloaderBar(double width, Prop<double> value, int z = 1) {
            // Positional arguments for HDiv: width, a content-sized height, zero padding, zero
            // gap, default alignment, z 1, and an editor id.
            return
                HDiv(
                    width, U.Content,
                    0, 0, 0, 0,
                    0,
                    null, 1,
                    "[PBInactive]")[

                    Img("splash.progressbar.clear.left"),
                    ImgSliced("splash.progressbar.clear.center", U.Parent, U.Parent),
                    Img("splash.progressbar.clear.right"),

                    new XProgressManager(
                        value,
                        U.Parent, U.Parent,
                        0,0,0,0,
                        Layout.Fixed,
                        Anchor.Middle, 0, 0, 1,1,0,1, 2,
                        "[XBpMgr]")[
                     
                        new XImg(
                            "splash.progressbar.full.left",
                            U.Default, U.Default,
                            0, 0, 0, 0,
                            Layout.Block,
                            Anchor.Middle, 0,0,1,1,0,1, 1,
                            Anchor.Middle,
                            "[Img]",
                            ImageMode.FilledLeft
                         ),
                        ImgSliced("splash.progressbar.full.center", U.Parent,U.Parent),
                        new XImg(
                            "splash.progressbar.full.right",
                            U.Default, U.Default,
                            0,0,0,0,
                            Layout.Block,
                            Anchor.Middle,0,0,1,1,0,1,1,
                            Anchor.Middle,
                            "[Img]",
                            ImageMode.FilledLeft
                         )
                    ]
                ];
        }
        /// <param name="value">progress percentage from 0.0 -> 1.0 </param>
        public static IObj ProgressBar(double width = 0, Prop<double> value = null, int z = 1, double w = 0, Prop<double> fill = null) {
            width += w;
            value = value ?? fill;
            // This has the same structure as MiniPreloaderBar but uses the ui.progressbar assets.
            // The manager is fixed with z 2, so the full pieces render over the clear track with z
            // 1. Both pieces of each cap use FilledLeft.
            return
                HDiv(
                    width, U.Content,
                    0, 0, 0, 0,
                    0,
                    null, 1,
                    "[PBInactive]")[

                    Img("ui.progressbar.clear.left"),
                    ImgSliced("ui.progressbar.clear.center", U.Parent, U.Parent),
                    Img("ui.progressbar.clear.right"),

                    new XProgressManager(
                        value,
                        U.Parent, U.Parent,
                        0,0,0,0,
                        Layout.Fixed,
                        Anchor.Middle, 0, 0, 1,1,0,1, 2,
                        "[XBpMgr]")[
                     
                        new XImg(
                            "ui.progressbar.full.left",
                            U.Default, U.Default,
                            0, 0, 0, 0,
                            Layout.Block,
                            Anchor.Middle, 0,0,1,1,0,1, 1,
                            Anchor.Middle,
                            "[Img]",
                            ImageMode.FilledLeft
                         ),
                        ImgSliced("ui.progressbar.full.center", U.Parent,U.Parent),
                        new XImg(
                            "ui.progressbar.full.right",
                            U.Default, U.Default,
                            0,0,0,0,
                            Layout.Block,
                            Anchor.Middle,0,0,1,1,0,1,1,
                            Anchor.Middle,
                            "[Img]",
                            ImageMode.FilledLeft
                         )
                    ]
                ];
        }

        /// <summary>
        /// Builds a static green bar filled to value, a fraction of width in the range 0..1. The
        /// fill is computed once here, so a later change needs a new bar.
        /// </summary>
        public static IObj ProgressGreen(double width, double value) {

            // Clamping keeps vl within 0..width. This keeps every FillPercent below within 0..1
            // and stops the center width from going negative.
            if(value < 0) value = 0;
            else if(value > 1) value = 1;

            // Positional arguments: a zero pad on every side, zero gap between children, and the
            // default alignment.
            IObj mbar = HDiv(width, U.Content, 0, 0, 0, 0, 0, null);
            IObj fq;
            // fq is assigned inside the indexer, so it holds the filling row for the Add calls
            // that follow. The clear left, center and right pieces are added first and form the
            // empty track.
            IObj rc = mbar[
                Img("ui.progressbar.clear.left"),
                ImgSliced("ui.progressbar.clear.center", U.Parent, U.Parent),
                Img("ui.progressbar.clear.right"),

                fq = HDivFixed(U.Parent, U.Content, 0,0,0,0,0,null,0,0,1,Anchor.LeftMiddle)
            ];

            // vl is the number of pixels to fill. For example, width 200 and value 0.25 give 50.
            var vl = width * value;
            // Every width in this method assumes the caps are 12 px wide. Below one cap width,
            // only a partly filled left cap is drawn. At exactly 12, this branch is skipped and
            // the cap is filled fully.
            if(vl > 12) {
                // At full size, the left cap is always added first and uncut.
                fq.Add(Img("ui.progressbar.green.left"));
                // Once the fill is within 12 px of the end, the center stops growing and the right
                // cap starts to fill. Below that point, no right cap is added at all.
                if(vl + 12 > width)  {
                    // The center is capped at width - 24, leaving room for the two 12 px caps. For
                    // example, width 200 gives a 176 px center.
                    fq.Add(ImgSliced("ui.progressbar.green.center", width - 24, null));
                    // A FilledLeft image reveals the cap from its left edge, so it lines up with
                    // the center before it.
                    ui.x.iface.IImg fillR = ImgFilledLeft("ui.progressbar.green.right");
                    // The right cap is partly filled: (vl - width) / 12 + 1 gives the share of its
                    // 12 px still covered. For example, width 200 and value 0.97 give vl 194, so
                    // the fill is -6/12 + 1 = 0.5 and 6 px show. Total drawn is 12 + 176 + 6 =
                    // 194.
                    fillR.FillPercent = ((vl - width) / 12) + 1;
                    // The right cap is added last, so it sits after the center in the row.
                    fq.Add(fillR);
                }
                else {
                    // The center is vl - 12 because the left cap already covers 12 px. For
                    // example, width 200 and value 0.5 give vl 100, so the center is 88 and the
                    // total is 12 + 88 = 100.
                    fq.Add(ImgSliced("ui.progressbar.green.center", vl - 12, null));
                }
            }
            else {
                // When the fill is smaller than one cap, the left cap itself is cut by
                // FillPercent.
                ui.x.iface.IImg miniGreen = ImgFilledLeft("ui.progressbar.green.left");
                // For a small fill, vl / 12 stays within 0..1 here, because this branch only runs
                // when vl is 12 or less. For example, vl 6 gives 0.5, and value 0 gives 0, which
                // draws nothing.
                miniGreen.FillPercent = vl / 12;
                fq.Add(miniGreen);
            }
            // rc is returned, not fq. Callers get the whole bar, with the fill rows nested inside
            // it.
            return rc;
        }

        /// <summary>
        /// This mirrors ProgressGreen: the red fill grows from the right edge toward the left. It
        /// is clamped to 0..1 and uses the same 12 px caps.
        /// </summary>
        public static IObj ProgressRed(double width, double value) {
            // The clamp keeps every FillPercent and the center width below non-negative and no
            // larger than the bar.
            if(value < 0) value = 0;
            else if(value > 1) value = 1;

            IObj mbar = HDiv(width, U.Content, 0, 0, 0, 0, 0, null);
            IObj fq;
            IObj rc = mbar[
                Img("ui.progressbar.clear.left"),
                ImgSliced("ui.progressbar.clear.center", U.Parent, U.Parent),
                Img("ui.progressbar.clear.right"),

                fq = HDivFixed(U.Parent, U.Content, 0,0,0,0,0,null,0,0,1,Anchor.RightMiddle)
            ];

            var vl = width * value;
            // The logic matches the green bar: below one 12 px cap, only a partly filled cap is
            // drawn.
            if(vl > 12) {
                // Near full, the left cap is the one that is cut, because the fill runs toward the
                // left.
                if(vl + 12 > width)  {
                    // FilledRight reveals the cap from its right edge, so the visible part touches
                    // the center.
                    ui.x.iface.IImg fillR = ImgFilledRight("ui.progressbar.red.left");
                    // This is the same formula as the green bar. For example, width 200 and value
                    // 0.97 give a 0.5 fill, which is 6 of 12 px.
                    fillR.FillPercent = ((vl - width) / 12) + 1;
                    // The children are added from left to right, so the cut left cap is placed
                    // before the center.
                    fq.Add(fillR);
                    // width - 24 leaves room for the two caps. For example, width 200 gives 176.
                    fq.Add(ImgSliced("ui.progressbar.red.center", width - 24, null));
                }
                else {
                    // vl - 12, because the right cap always takes 12 px in this branch. For
                    // example, vl 100 gives an 88 px center.
                    fq.Add(ImgSliced("ui.progressbar.red.center", vl - 12, null));
                }
                // The right cap is added after either center, so the bar always ends on a full cap
                // at the right edge.
                fq.Add(Img("ui.progressbar.red.right"));
            }
            else {
                // When the fill is smaller than one cap, the right cap alone is shown, cut from
                // its right edge.
                ui.x.iface.IImg miniRed = ImgFilledRight("ui.progressbar.red.right");
                // vl / 12 stays within 0..1 because vl is 12 or less here. A value of 0 gives an
                // empty cap.
                miniRed.FillPercent = vl / 12;
                fq.Add(miniRed);
            }
            // Returns the outer bar built through mbar's indexer.
            return rc;
        }

        #endregion Progress Bars

    }//eoc
}//ns
