using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarveNor.Extensions
{
  public static class StringExtensions
  {
    /// <summary>
    /// Yields each position of searchFor, lazily and in ascending order.
    /// </summary>
    private static IEnumerable<int> AllIndexesOf(this string str, char searchFor)
    {
      var minIndex = str.IndexOf(searchFor);
      while (minIndex != -1)
      {
        yield return minIndex;
        minIndex = str.IndexOf(searchFor, minIndex + 1);
      }
    }

    /// <summary>
    /// Parses numbers written with either '.' or ',' as the decimal mark and returns null when
    /// parsing fails.
    /// </summary>
    public static double? ParseDoubleAsInvariant(this string value)
    {
      if (string.IsNullOrWhiteSpace(value))
      {
        return null;
      }

      var periods = value.AllIndexesOf('.').ToArray();
      var commas  = value.AllIndexesOf(',').ToArray();
      // A single period and no comma is left to the invariant parser as it is.
      if (periods.Length > 1 || commas.Length >= 1)
      {
        var maxPeriodIndex = periods.Any() ? periods.Max() : -1;
        var maxCommaIndex  = commas.Any() ? commas.Max() : -1;

        // When flip is true '.' is the decimal mark. "1,234.5" becomes 1234.5. "1.234,5" becomes
        // 1234.5. "1,5" becomes 1.5. "1,234,567" becomes 1234567.
        var flip = maxPeriodIndex > maxCommaIndex && maxCommaIndex != -1 || maxPeriodIndex == -1 && commas.Length > 1 || periods.Length == 1 && maxCommaIndex == -1;

        var periodChar = flip ? '.' : ',';
        var commaChar  = flip ? ',' : '.';

        // now we remove the "commas" from the string, these items are just 1000's separators and we don't need them since we're parsing
        value = value.Replace($"{commaChar}", "").Replace($"{periodChar}", ".");
      }


      var doubleValue = 0.0d;
      if (double.TryParse(value,
        NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign
        | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands |
        NumberStyles.AllowExponent, CultureInfo.InvariantCulture,
        out doubleValue))
      {
        return doubleValue;
      }

      return null;
    }

    /// <summary>
    /// NumberStyles.None rejects signs, whitespace and separators, so "-5" and " 5" both give null.
    /// </summary>
    public static int? ParseIntAsInvariant(this string value)
    {
      if (value == null) return null;
      var number = 0;
      var valid  = int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out number);
      return valid ? number : (int?)null;
    }

    public static Guid? ParseGuidAsInvariant(this string value)
    {
      if (value == null) return null;
      if (Guid.TryParse(value, out var result)) return result;

      return null;
    }

    public static DateTime? ParseAsDateTimeInvariant(this string value)
    {
      if (value == null) return null;
      // The result is converted to UTC. Numeric text that is not a date falls through to the OLE
      // Automation date branch.
      if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var dateTime))
        return dateTime;
      // This parse uses the current culture, unlike the one above.
      if (double.TryParse(value, out var oaDate))
      {
        dateTime = DateTime.FromOADate(oaDate);
        dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
        return dateTime;
      }

      return null;
    }

    public static Version ParseAsVersion(this string value)
    {
      if (string.IsNullOrWhiteSpace(value: value))
      {
        return null;
      }
      // Removes every uppercase "V" and any outer spaces or dots, so "V1.2." becomes "1.2".
      value = value.Replace("V", "").Trim(' ', '.');
      if (Version.TryParse(input: value, result: out var version))
      {
        return version;
      }
      return null;
    }

    /// <summary>
    /// Matches word parts: capitalised words, digit runs with a lowercase suffix, acronyms ending
    /// before a capitalised word or a digit, and other letters such as CJK.
    /// </summary>
    private static readonly Regex PascalCaseWordPartsRegex = new Regex
    (
      pattern: @"[\p{Lu}]?[\p{Ll}]+|[0-9]+[\p{Ll}]*|[\p{Lu}]+(?=[\p{Lu}][\p{Ll}]|[0-9]|\b)|[\p{Lo}]+"
      , options: RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace
    );

    /// <summary>
    /// "HTTPServerError" becomes "HTTP Server Error"; with toSentence it becomes "HTTP server
    /// error".
    /// </summary>
    public static string AddSpacesBetweenCases(this string input, bool toSentence = false)
    {
      if (string.IsNullOrWhiteSpace(value: input))
      {
        return input;
      }
      var result = string.Join(separator: " ", values: PascalCaseWordPartsRegex.Matches(input: input).Cast<Match>().Select(selector: x =>
      {
        if (x.Index == 0)
        {
          //do not touch the first instance
          return x.Value;
        }

        if (toSentence == false)
        {
          return x.Value;
        }
        //words after the first one get lower cased
        //unless the value is an all caps acronym of more than one letter
        return x.Value.ToCharArray().All(char.IsUpper) == false || x.Value.Length == 1 ? x.Value.ToLowerInvariant() : x.Value;
      }));
      return result;
    }

    /// <summary>
    /// Matching ignores case. Numeric strings are accepted even when they are not a defined value.
    /// </summary>
    public static TEnum ToEnum<TEnum>(this string value, TEnum defaultValue) where TEnum : struct
    {
      if (string.IsNullOrEmpty(value))
      {
        return defaultValue;
      }
      return Enum.TryParse(value, true, out TEnum result) ? result : defaultValue;
    }

    public static TEnum ToEnum<TEnum>(this string value) where TEnum : struct
    {
      // Throws on null, empty or unknown names.
      return (TEnum)Enum.Parse(typeof(TEnum), value, true);
    }

    /// <summary>
    /// Converts the CSV data to the items as specified by the type of <paramref name="convertor"/>.
    /// </summary>
    /// <typeparam name="T">The type of the items the data is being converted to.</typeparam>
    /// <param name="data">The CSV data to convert.</param>
    /// <param name="convertor">The function that can convert the string value of each entry to the required type.</param>
    /// <param name="separator">The character that seperates the data.</param>
    /// <returns></returns>
    public static IEnumerable<T> ConvertTo<T>(this string data, Func<string, T> convertor, char separator = ';')
    {
      // One failing entry makes the whole result empty, never a partial list.
      if (string.IsNullOrEmpty(data) || convertor == null)
        return Enumerable.Empty<T>();

      var dataValues = data.Split(separator);
      if (!dataValues.Any())
        return Enumerable.Empty<T>();

      var returnData = new List<T>();

      try
      {
        foreach (var value in dataValues)
        {
          returnData.Add(convertor(value));
        }
      }
      catch (Exception)
      {
        //swallow the exception, we assume it cant be converted due to bad/missing values
        //this shouldn't happen under normal circumstances.
        return Enumerable.Empty<T>();
      }
      return returnData;
    }

    /// <summary>
    /// Null or whitespace input gives an empty string, not the input itself.
    /// </summary>
    public static string UppercaseFirst(this string data)
    {
      if (string.IsNullOrWhiteSpace(data))
        return string.Empty;

      var a = data.ToCharArray();
      a[0] = char.ToUpper(a[0]);
      return new string(a);
    }

    /// <summary>
    /// Converts the given SecondThird string into secondThird for camelCase and other such data requirements
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string ToCamelCase(this string s)
    {
      //is null or empty, or the the first character is not uppercase then there is nothing to do here
      if (string.IsNullOrEmpty(s) || !char.IsUpper(s[0]))
      {
        return s;
      }

      var chars = s.ToCharArray();

      for (var i = 0; i < chars.Length; i++)
      {
        //if the second character is not uppercase only the first character has to be lowered
        if (i == 1 && !char.IsUpper(chars[i]))
        {
          break;
        }
        var hasNextItem = i + 1 < chars.Length;

        //if not on the first character and the next character is not uppercase
        //the current character starts the next word of an acronym prefix
        if (i > 0 && hasNextItem && !char.IsUpper(chars[i + 1]))
        {
          if (char.IsSeparator(chars[i + 1]))
          {
            //when the next character is a seperator (e.g. a space) we need to lower the current character
            // but then stop

            chars[i] = char.ToLowerInvariant(chars[i]);
          }

          break;
        }

        chars[i] = char.ToLowerInvariant(chars[i]);
      }

      return new string(chars);
    }

    /// <summary>
    /// Attempts to safely covert the source string to the destiniation enum value.
    /// If a direct conversion is impossible this method will attempt to match the inputs
    /// to the enum value whose words are found most often in the input.
    /// </summary>
    /// <typeparam name="TEnum">The enum type to convert the string to.</typeparam>
    /// <param name="src">The string input to attempt to convert to the enum.</param>
    /// <param name="result">The result of the parse operation, if any.</param>
    /// <returns></returns>
    public static bool TryMatchEnumValue<TEnum>(this string src, out TEnum result) where TEnum : Enum
    {
      if (string.IsNullOrWhiteSpace(src))
      {
        result = default(TEnum);
        return false;
      }
      // Each enum name is split into sentence-case words, for example "OrderPending" becomes
      // "Order" and "pending".
      var options = ((TEnum[]) Enum.GetValues(typeof(TEnum))).ToDictionary(keySelector: x => x, elementSelector: y => AddSpacesBetweenCases(y.ToString(), true).Split(' ').ToArray());

      var valid = false;
      var count = 0;
      result = default(TEnum);

      foreach (var option in options)
      {
        // The comparison is ordinal and case-sensitive. On a tie the earlier enum value wins, and
        // an option must match at least one word to be chosen.
        var current = option.Value.Count(src.Contains);
        if (current <= count) continue;

        count  = current;
        result = option.Key;
        valid  = true;
      }

      return valid;
    }

    /// <summary>
    /// Reads "#AARRGGBB" or "#RRGGBB" (alpha FF) hex text as a 0xAARRGGBB value, the form the color validator accepts.
    /// </summary>
    public static uint ToColorUint(this string color)
    {
      var hex = color.Trim().TrimStart('#');
      if (hex.Length == 6)
      {
        hex = "FF" + hex;
      }

      return uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }
  }
}
