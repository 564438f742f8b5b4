using TaltaBex;
using static TaltaBex.RoyalStore;
using System;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace CytaTro.Document.DallaRex.Utils
{
    /// <summary>
    /// Provides string conversions used when serializing and deserializing metadata.
    /// </summary>
    public static class KeyValueStringConverter
    {
        /// <summary>
        /// Returned for an empty DateTime string, so an unset date reads back as midnight on 1
        /// January 1900 rather than DateTime.MinValue.
        /// </summary>
        private static readonly DateTime NullDate = new DateTime(1900, 1, 1, 0, 0, 0);
        /// <summary>
        /// Fixed month-first layout with milliseconds, always written with the invariant culture so
        /// stored dates parse the same under any user culture.
        /// </summary>
        private static readonly string DateFormat = "MM/dd/yyyy HH:mm:ss.fff";

        /// <summary>
        /// Converts the string into the requested type.
        /// </summary>
        /// <typeparam name="T">Type to convert to.</typeparam>
        /// <param name="kvString">String to convert.</param>
        /// <returns>The converted value.</returns>
        public static T StringToObject<T>(string kvString)
        {
            // The cast unboxes the result, so T must match the runtime type returned; asking for
            // int? or a base type other than object throws InvalidCastException.
            return (T)StringToObject(kvString, typeof(T));
        }

        /// <summary>
        /// Converts the string into the requested type.
        /// </summary>
        /// <param name="kvString">String to convert.</param>
        /// <param name="type">Type to convert to.</param>
        /// <returns>The converted value.</returns>
        public static object StringToObject(string kvString, System.Type type)
        {
            // Every branch except string dereferences kvString, so a null string throws
            // NullReferenceException for those types. Any bool text other than "true" in any
            // casing yields false, including "1" and "yes".
            if (type == typeof(bool))
                return kvString.ToLower() == "true" ? true : false;
            else if (type == typeof(string))
                return kvString;
            else if (type == typeof(Guid))
            {
                if (kvString == string.Empty)
                    return Guid.Empty;

                return new Guid(kvString);
            }
            else if (type == typeof(short))
            {
                if (kvString == string.Empty)
                    return (short)0;

                // short, int and long parse with the current culture, unlike float, double and
                // decimal below, so group and decimal separators follow the machine's settings.
                return short.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString));
            }
            else if (type == typeof(int))
            {
                if (kvString == string.Empty)
                    return 0;

                return int.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString));
            }
            else if (type == typeof(long))
            {
                if (kvString == string.Empty)
                    return 0L;

                return long.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString));
            }
            else if (type == typeof(byte))
            {
                if (kvString == string.Empty)
                    return (byte)0;

                // byte is parsed without the minus-sign substitution; a negative or out-of-range
                // value throws.
                return byte.Parse(kvString);
            }
            else if (type == typeof(float))
            {
                if (kvString == string.Empty)
                    return 0.0F;

                return float.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(DateTime))
            {
                if (kvString == string.Empty)
                    return NullDate;

                // The stored text is UTC written by ObjectToString, so it is converted back to
                // local time; a string without a zone is treated as local by Parse, and
                // ToLocalTime then leaves it as local unchanged.
                var date = DateTime.Parse(kvString, CultureInfo.InvariantCulture);
                return date.ToLocalTime();
            }
            else if (type == typeof(double))
            {
                if (kvString == string.Empty)
                    return 0.0;

                // NumberStyles.Any accepts thousands separators, currency symbols and parentheses,
                // so "(1,234.5)" parses as -1234.5 with the invariant culture.
                return double.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString), NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(decimal))
            {
                if (kvString == string.Empty)
                    return 0.0M;

                return decimal.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString), NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(string[]))
                return DecodeStringToStringArray(kvString);
            else if (type == typeof(byte[]))
                return DecodeStringToByteArray(kvString);
            else if (type == typeof(SortArgument))
                return new SortArgument(kvString);
            // enums
            else if (type.GetTypeInfo().IsEnum)
            {
                // Enum names are matched case-sensitively; a numeric string such as "3" also
                // parses, even if no member has that value.
                try
                {
                    return Enum.Parse(type, kvString, false);
                }
                catch (Exception)
                {
                    
                }
            }

            // Reached for any unlisted type and also for an enum string that failed to parse,
            // because the catch above swallows the parse error.
            throw new Exception($"Yet unhandled type found {type}");
        }

        /// <summary>
        /// Works around a culture bug in the Mono Framework (seen with the Swedish culture):
        /// a leading Unicode minus sign is replaced with a hyphen-minus so the number can be parsed.
        /// </summary>
        private static string TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(string kvString)
        {
            if (!string.IsNullOrWhiteSpace(kvString) && kvString.Length >= 1 && kvString[0] == (char)8722)
            {
                char[] fixedString = kvString.ToCharArray();
                fixedString[0] = '-';
                return new string(fixedString);
            }

            return kvString;
        }

        /// <summary>
        /// Decodes a RoyalDocu string into a string array.
        /// </summary>
        /// <param name="s">RoyalDocu serialized string array to decode.</param>
        /// <returns>Decoded string array.</returns>
        public static string[] DecodeStringToStringArray(string s)
        {
            // A string shorter than two characters cannot hold the surrounding braces and is
            // treated as no array, so "" and "{" both yield null rather than an empty array.
            if (s == null)
                return null;

            if (s.Length < 2)
                return null;

            // remove wrap around {}
            s = s.Substring(1, s.Length - 2);

            // The encoder writes an empty array as "{}", so nothing between the braces is no element.
            if (s.Length == 0)
                return new string[0];

            // split the string
            string[] split = s.Split(new string[] { "};{" }, StringSplitOptions.None);

            // Unescaping runs after the split, so an element that itself ends in "}" followed by
            // ";{" in its text still splits there; only "{" and "\" are escaped by the encoder.
            for (int n = 0; n < split.Length; n++)
            {
                split[n] = split[n].Replace(@"\{", "{").Replace(@"\\", @"\");
            }

            return split;
        }

        /// <summary>
        /// Decodes a RoyalDocu string into a byte array.
        /// </summary>
        /// <param name="s">RoyalDocu serialized byte array to decode.</param>
        /// <returns>Decoded byte array.</returns>
        private static byte[] DecodeStringToByteArray(string s)
        {
            if (s == string.Empty)
                return new byte[0];

            // split the string
            string[] split = s.Split(';');
            // An empty input would give one element, so "" is handled above as an empty
            // array.
            byte[] result = new byte[split.Length];

            for (int n = 0; n < result.Length; n++)
            {
                try
                {
                    // Values from 256 to 1000 are not rejected; the cast keeps the low 8 bits,
                    // e.g. "300" becomes 44.
                    result[n] = (byte)int.Parse(split[n]);
                }
                catch (Exception)
                {
                    // Unparseable entries become 0 so one bad entry does not lose the rest of the
                    // array.
                    result[n] = 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Convert the object into its string representation.
        /// </summary>
        /// <param name="value">Object to convert.</param>
        /// <param name="type">Type of the object to convert.</param>
        /// <returns>The converted string.</returns>
        public static string ObjectToString(object value, System.Type type)
        {
            // Null of any type becomes an empty string, which StringToObject maps back to the
            // type's zero value, or to NullDate for DateTime.
            if (value == null)
                return string.Empty;

            // These types use the current culture's ToString; float is written with the
            // invariant culture below so its decimal separator does not vary.
            if (type == typeof(bool) ||
                type == typeof(string) ||
                type == typeof(Guid) ||
                type == typeof(short) ||
                type == typeof(int) ||
                type == typeof(long) ||
                type == typeof(byte))
                return value.ToString();
            else if (type == typeof(float))
                return ((float)value).ToString(CultureInfo.InvariantCulture);
            else if (type == typeof(DateTime))
            {
                DateTime dt = (DateTime)value;
                // Stored as UTC so readers in other time zones get the same instant; a value with
                // Kind Unspecified is assumed to be local before conversion.
                dt = dt.ToUniversalTime();

                return dt.ToString(DateFormat, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(double))
                return ((double)value).ToString(CultureInfo.InvariantCulture);
            else if (type == typeof(decimal))
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            else if (type == typeof(string[]))
                return EncodeStringArrayToString((string[])value);
            else if (type == typeof(byte[]))
                return EncodeByteArrayToString((byte[])value);
            else if (type == typeof(SortArgument))
                return ((SortArgument)value).ToString();
            // enums
            else if (type.GetTypeInfo().IsEnum)
            {
                try
                {
                    // Unboxing to int only succeeds for enums with an int underlying type; other
                    // enums fall through to the exception below. The number is stored, not the
                    // name.
                    int temp = (int)value;
                    return temp.ToString();
                }
                catch (Exception)
                {
                }
            }

            throw new Exception($"Yet unhandled type found {value.GetType()}");
        }

        /// <summary>
        /// Encodes the specified string array for serialization.
        /// </summary>
        /// <param name="sa">String array to encode.</param>
        /// <returns>Encoded string.</returns>
        public static string EncodeStringArrayToString(string[] sa)
        {
            // Capacity estimate of element length plus three separator characters each; escaping
            // can make the real length larger, which StringBuilder handles by growing.
            int length = 0;
            foreach (string s in sa)
            {
                length += s.Length;
                length += 3;
            }

            StringBuilder sb = new StringBuilder(length);
            // The opening brace is always appended, so the length check below is always true and
            // an empty array encodes as "{}".
            sb.Append("{");

            bool first = true;
            foreach (string s in sa)
            {
                if (!first)
                    sb.Append("};{");

                first = false;
                // Backslashes are doubled before braces are escaped; the reverse order would
                // double the backslash added for "{".
                sb.Append(s.Replace(@"\", @"\\").Replace("{", @"\{"));
            }

            if (sb.Length != 0)
                sb.Append("}");

            return sb.ToString();
        }

        /// <summary>
        /// Encodes the specified byte array for serialization.
        /// </summary>
        /// <param name="ba">Byte array to encode.</param>
        /// <returns>Encoded string.</returns>
        private static string EncodeByteArrayToString(byte[] ba)
        {
            // Create a StringBuilder with a capacity smart guess at the size required
            StringBuilder sb = new StringBuilder(ba.Length * 4);
            for (int n = 0; n < ba.Length; n++)
            {
                // A separator is added before every element except the first, e.g. {1, 20, 3}
                // encodes as "1;20;3"; an empty array gives "".
                if (sb.Length != 0)
                    sb.Append(";");

                sb.Append(ba[n].ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the zero value for value types, e.g. 0 for int or Guid.Empty for Guid, and null
        /// for reference types.
        /// </summary>
        public static object GetDefault(System.Type type)
        {
            if (type.GetTypeInfo().IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }
    }
}
