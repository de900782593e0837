/*
 * Carries the alliance text-input rules: a string of allowed characters, plus minimum and maximum
 * lengths for both the title and the description.
 */
namespace library.settings.allianceInputValidate {
    using utils.SimpleJSON;

    public class AllianceInputValidate {
        public readonly string AllowedCharacters;
        public readonly int TitleMinLength;
        public readonly int TitleMaxLength;
        public readonly int DescriptionMinLength;
        public readonly int DescriptionMaxLength;

        public AllianceInputValidate(JSONNode config) {
            // The allowed characters are kept as one raw string, and the min and max lengths below
            // are not checked against each other.
            AllowedCharacters = config["allowedCharacters"].Value;
            TitleMinLength = config["titleMinLength"].AsInt;
            TitleMaxLength = config["titleMaxLength"].AsInt;
            DescriptionMinLength = config["descriptionMinLength"].AsInt;
            DescriptionMaxLength = config["descriptionMaxLength"].AsInt;
        }
    }
}
