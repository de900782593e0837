/*
 * Stores the name rules from JSON: a raw string of allowed characters plus a minimum and a maximum
 * length, read as ints with no check that the minimum does not exceed the maximum.
 */
namespace library.settings.nameValidate {
    using utils.SimpleJSON;

    public class NameValidate {
        public readonly string AllowedCharacters;
        public readonly int MinLength;
        public readonly int MaxLength;

        public NameValidate(JSONNode config) {
            AllowedCharacters = config["allowedCharacters"].Value;
            MinLength = config["minLength"].AsInt;
            MaxLength = config["maxLength"].AsInt;
        }
    }
}
