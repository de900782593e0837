using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace utils.SimpleJSON
{
    /// <summary>
    /// Reads JSON text into a tree of JSONNode.
    /// </summary>
    public static class JSON
    {
        /// <summary>
        /// Accepts exactly one value, with optional whitespace around it. Empty or whitespace-only
        /// text fails with "unexpected end", and a second value, as in "1 2", fails after the
        /// first.
        /// </summary>
        public static JSONNode Parse(string text)
        {
            if (text == null)
                throw new ArgumentNullException(nameof(text));
            var reader = new Reader(text);
            reader.SkipSpace();
            var node = reader.ReadValue();
            reader.SkipSpace();
            if (!reader.AtEnd)
                throw reader.Fail("unexpected text after the value");
            return node;
        }

        private class Reader
        {
            private readonly string _text;
            private int _pos;

            public Reader(string text)
            {
                _text = text;
            }

            public bool AtEnd => _pos >= _text.Length;

            /// <summary>
            /// Builds the exception but does not throw it, so callers write "throw Fail(...)". The
            /// position is the character offset reached so far.
            /// </summary>
            public Exception Fail(string what) => new FormatException("JSON parse error at " + _pos + ": " + what);

            public void SkipSpace()
            {
                // char.IsWhiteSpace also accepts whitespace beyond the four characters JSON
                // allows, such as a non-breaking space.
                while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
                    _pos++;
            }

            private char Next()
            {
                // Every loop that reads through Next therefore ends with an error on truncated
                // input instead of running past the end.
                if (_pos >= _text.Length)
                    throw Fail("unexpected end");
                return _text[_pos++];
            }

            private void Expect(char c)
            {
                SkipSpace();
                if (Next() != c)
                    throw Fail("expected '" + c + "'");
            }

            public JSONNode ReadValue()
            {
                SkipSpace();
                if (AtEnd)
                    throw Fail("unexpected end");
                var c = _text[_pos];
                switch (c)
                {
                    case '{':
                        return ReadObject();
                    case '[':
                        return ReadArray();
                    case '"':
                        return new JSONString(ReadString());
                    case 't':
                        ReadWord("true");
                        return new JSONBool(true);
                    case 'f':
                        ReadWord("false");
                        return new JSONBool(false);
                    case 'n':
                        ReadWord("null");
                        return new JSONNull();
                    default:
                        // char.IsDigit also accepts non-ASCII digits; ReadNumber then rejects them
                        // as a bad number.
                        if (c == '-' || char.IsDigit(c))
                            return ReadNumber();
                        throw Fail("unexpected '" + c + "'");
                }
            }

            private void ReadWord(string word)
            {
                // A word cut off by the end of the text also fails, since the shorter remainder
                // compares unequal. Text right after the word, as in "truex", is left for the
                // caller to reject.
                if (string.CompareOrdinal(_text, _pos, word, 0, word.Length) != 0)
                    throw Fail("expected " + word);
                _pos += word.Length;
            }

            private JSONNode ReadObject()
            {
                var obj = new JSONObject();
                // Steps over the '{' that ReadValue only peeked at.
                _pos++;
                SkipSpace();
                if (!AtEnd && _text[_pos] == '}')
                {
                    _pos++;
                    return obj;
                }
                while (true)
                {
                    SkipSpace();
                    // A trailing comma, as in {"a":1,}, ends up here.
                    if (AtEnd || _text[_pos] != '"')
                        throw Fail("expected a key");
                    var key = ReadString();
                    Expect(':');
                    // A repeated key replaces the earlier value but keeps the earlier key's
                    // position.
                    obj.Add(key, ReadValue());
                    SkipSpace();
                    var c = Next();
                    if (c == '}')
                        return obj;
                    if (c != ',')
                        throw Fail("expected ',' or '}'");
                }
            }

            private JSONNode ReadArray()
            {
                var arr = new JSONArray();
                // Steps over the '[' that ReadValue only peeked at.
                _pos++;
                SkipSpace();
                if (!AtEnd && _text[_pos] == ']')
                {
                    _pos++;
                    return arr;
                }
                while (true)
                {
                    // A trailing comma, as in [1,], fails inside ReadValue on the ']'.
                    arr.Add(ReadValue());
                    SkipSpace();
                    var c = Next();
                    if (c == ']')
                        return arr;
                    if (c != ',')
                        throw Fail("expected ',' or ']'");
                }
            }

            private string ReadString()
            {
                // Steps over the opening quote.
                _pos++;
                var sb = new StringBuilder();
                while (true)
                {
                    var c = Next();
                    if (c == '"')
                        return sb.ToString();
                    // Raw control characters are kept as they are.
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    c = Next();
                    switch (c)
                    {
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            // Needs exactly four characters after the u. Non-hex characters make
                            // int.Parse throw its own FormatException, which carries no position.
                            // Each escape yields one UTF-16 unit, so a surrogate pair needs two
                            // escapes.
                            if (_pos + 4 > _text.Length)
                                throw Fail("bad \\u escape");
                            sb.Append((char) int.Parse(_text.Substring(_pos, 4), NumberStyles.HexNumber));
                            _pos += 4;
                            break;
                        // Covers \", \\ and \/, as well as any other character, which is kept
                        // without its backslash.
                        default: sb.Append(c); break;
                    }
                }
            }

            private JSONNode ReadNumber()
            {
                var start = _pos;
                // Takes the longest run of number characters and lets double.TryParse judge it, so
                // "1-2" fails as a whole. Invariant culture keeps '.' as the decimal separator
                // whatever the device locale.
                while (_pos < _text.Length && "+-0123456789.eE".IndexOf(_text[_pos]) >= 0)
                    _pos++;
                var s = _text.Substring(start, _pos - start);
                if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
                    throw Fail("bad number " + s);
                return new JSONNumber(d);
            }
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (var c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int) c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
