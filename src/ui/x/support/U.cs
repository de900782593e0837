/*
 * A size value that holds either a number or exactly one of the markers Parent, Content or
 * Default. Doubles convert to U implicitly. Converting back to double gives the number, or 0 for a
 * marker. FromReal scales a number by the current resolution before wrapping it.
 */
using System;
using ui.resolution;

namespace ui.x.support
{
    public class U
    {
        public readonly bool IsParent;
        public readonly bool IsContent;
        public readonly bool IsDefault;
        public readonly bool IsNumeric;
        
        private readonly double _value;

        private U(double value, bool isParent, bool isContent, bool isNumeric, bool isDefault)
        {
            _value = value;
            IsParent = isParent;
            IsContent = isContent;
            IsDefault = isDefault;
            IsNumeric = isNumeric;
        }

        public override string ToString()
        {
            if (IsNumeric)
                return "{" + _value + "}";

            if (IsParent)
                return "Parent";
            if (IsContent)
                return "Content";
            if (IsDefault)
                return "Default";

            return string.Empty;
        }

        /// <summary>
        /// For value 30, the result is 60 for Hd, 40 for iHd, 30 for Xhd, 20 for Xxhd and 15 for
        /// Xxxhd. Any other resolution throws.
        /// </summary>
        public static U FromReal(double value)
        {
            switch (Ui.Resolution.CurrentResolution())
            {
                case ResolutionList.Hd:
                    return new U(value * 2, false, false, true, false);
                case ResolutionList.iHd:
                    return new U(value * 4d / 3, false, false, true, false);
                case ResolutionList.Xhd:
                    return new U(value * 1, false, false, true, false);
                case ResolutionList.Xxhd:
                    return new U(value / 1.5, false, false, true, false);
                case ResolutionList.Xxxhd:
                    return new U(value / 2, false, false, true, false);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Markers are shared single instances, and their stored value is unused.
        /// </summary>
        public static readonly U Parent = new U(0, true, false, false, false);
        public static readonly U Content = new U(0, false, true, false, false);
        public static readonly U Default = new U(0, false, false, false, true);

        public static implicit operator U(double value)
        {
            return new U(value, false, false, true, false);
        }

        public static implicit operator double(U input)
        {
            // A marker yields 0, so callers must test the flags first to tell a marker from a real
            // zero.
            return input.IsNumeric ? input._value : 0;
        }
    }
}
