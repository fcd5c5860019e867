using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using CysaTo.Common.Generators;

namespace CysaTo.Common.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Normalize and remove all the diacritics "è" => "e"
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string RemoveDiacritics(this string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return text;
        }

        // FormD splits an accented letter into its base letter plus combining marks, so "è"
        // becomes "e" followed by a non-spacing mark, which the loop then drops.
        var normalizedString = text.Normalize(NormalizationForm.FormD);
        var stringLength = normalizedString.Length;
        var stringBuilder = new StringBuilder();

        for (var i = 0; i < stringLength; i++)
        {
            if (CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]) !=
                UnicodeCategory.NonSpacingMark)
            {
                stringBuilder.Append(normalizedString[i]);
            }
        }

        // Recomposing to FormC rejoins any remaining combining marks that are not non-spacing, so
        // they do not stay decomposed.
        return stringBuilder.ToString()
            .Normalize(NormalizationForm.FormC);
    }

    public static string EscapeXml(this string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return s;
        }

        return SecurityElement.Escape(s);
    }

    public static string UnescapeXml(this string s)
    {
        // "&amp;" is replaced last so that "&amp;lt;" comes out as "&lt;" and not "<"; moving it
        // first would unescape twice.
        return string.IsNullOrEmpty(s)
            ? s
            : s
                .Replace("&lt;", "<")
                .Replace("&gt;", ">")
                .Replace("&quot;", "\"")
                .Replace("&apos;", "'")
                .Replace("&amp;", "&");
    }

    public static string ReverseString(this string str)
    {
        var reverseString = new char[str.Length];

        for (int i = str.Length - 1, j = 0; i >= 0; i--, j++)
        {
            reverseString[j] = str[i];
        }

        return new string(reverseString);
    }

    /// <summary>
    /// Removes white space characters from a string (" " to "")
    /// </summary>
    public static string RemoveWhitespace(this string input)
    {
        return new(input.ToCharArray()
            .Where(c => !char.IsWhiteSpace(c))
            .ToArray());
    }

    /// <summary>
    /// Replaces the cedilla letters (ş, ţ) with the comma-below ones (ș, ț) and optionally trims the result
    /// </summary>
    /// <param name="text"></param>
    /// <param name="trim"></param>
    /// <returns></returns>
    public static string SanitizeDiacritics(this string text, bool trim = true)
    {
        // Both null and empty input return null, unlike the other methods here, which hand back
        // their input.
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        // Replacing a wrong diacritic (ş) with a correct one (ș)        
        var sanitized = text
            .Replace('ş', 'ș')
            .Replace('ţ', 'ț');

        if (trim)
        {
            sanitized = sanitized.Trim();
        }

        return sanitized;
    }

    /// <summary>
    /// Splits the string in chunks of the specified length
    /// </summary>
    /// <param name="str"></param>
    /// <param name="chunkLength"></param>
    /// <returns></returns>
    public static IEnumerable<string> SplitBy(this string str, int chunkLength)
    {
        // This is an iterator, so empty input throws on the first enumeration, not at the call.
        if (string.IsNullOrEmpty(str))
        {
            throw new ArgumentNullException();
        }

        if (chunkLength < 1)
        {
            throw new ArgumentException();
        }

        for (var i = 0; i < str.Length; i += chunkLength)
        {
            // Only the last chunk can be shorter: "abcdefg" split by 3 gives "abc", "def" and "g".
            if ((chunkLength + i) > str.Length)
            {
                chunkLength = str.Length - i;
            }

            yield return str.Substring(i, chunkLength);
        }
    }

    /// <summary>
    /// Returns the input string in title case format (each word is capitalized)
    /// </summary>
    /// <param name="str"></param>
    /// <param name="sanitize"></param>
    /// <param name="language"></param>
    public static string ToTitleCase(this string str, string language, bool sanitize = true)
    {
        // Only the empty string is short-circuited. Null goes on to TextInfo.ToTitleCase, which
        // throws. Words written entirely in capitals are left unchanged by ToTitleCase.
        if (str == string.Empty)
        {
            return string.Empty;
        }

        // Passing false for useUserOverride uses the culture's defaults, not the user's own
        // regional settings.
        var result = new CultureInfo(language, false).TextInfo.ToTitleCase(str);

        return !sanitize
            ? result
            : result.Trim();
    }

    public static string ToFirstLetterUppercase(this string str, bool sanitize = true)
    {
        if (str == string.Empty)
        {
            return string.Empty;
        }

        var result = str[0].ToString().ToUpper() + (str.Length > 1 ? str.Substring(1) : string.Empty);

        return !sanitize
            ? result
            : result.Trim();
    }

    /// <summary>
    /// Sanitize a string to be used as a file name
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public static string SanitizeFileName(this string filename)
    {
        // Escaping keeps characters such as '\' from being read as regex syntax inside the
        // character class. The invalid set depends on the operating system. A run of invalid
        // characters becomes a single "_", so "a<>b" gives "a_b".
        var illegal = Regex.Escape(new(Path.GetInvalidFileNameChars()));
        var invalidReStr = @"[" + illegal + @"]+";

        var reservedWords = new[]
        {
            @"^CON$",
            @"^PRN$",
            @"^AUX$",
            @"^NUL$",
            @"^COM\d$",
            @"^LPT\d$",
            @"^CLOCK\$$"
        };

        var result = Regex.Replace(filename, invalidReStr, "_");

        // Reserved names match only when they are the whole string, in any case, so "con" becomes
        // "_" while "con.txt" and "icon" are kept.
        return reservedWords
            .Select(reservedWord => @"(?i)(?<!<)" + reservedWord + @"(?!>)")
            .Aggregate(result, (current, reservedWordPattern) =>
                Regex.Replace(current, reservedWordPattern, "_", RegexOptions.IgnoreCase));
    }

    public static string StripHtml(this string source)
    {
        // The output is never longer than the input, so a buffer of the source length is enough.
        // Brackets and everything between them are dropped, so "a<b>c" gives "ac".
        var arrayText = new char[source.Length];
        var arrayIndex = 0;
        var inside = false;

        foreach (var let in source)
        {
            switch (let)
            {
                case '<':
                    inside = true;
                    continue;
                case '>':
                    inside = false;
                    continue;
            }

            if (inside)
            {
                continue;
            }

            arrayText[arrayIndex] = let;
            arrayIndex++;
        }

        return new(arrayText, 0, arrayIndex);
    }

    public static string Anonymize(this string input)
    {
        Random random = new Random();
        // The builder starts as a copy, so spaces and punctuation keep their positions and the
        // length is unchanged. Digits are also replaced by letters.
        StringBuilder modifiedString = new StringBuilder(input);

        for (int i = 0; i < input.Length; i++)
        {
            if (char.IsLetterOrDigit(input[i])) // Modify only letters and digits
            {
                char replacementChar = "abcdefghijklmnopqrstuvwxyz"[random.Next(0, 26)]; // Random lowercase letter
                // Uppercase input stays uppercase, so "Ab1" could become "Qxk".
                if (char.IsUpper(input[i]) && char.IsLetter(replacementChar)) // Check for uppercase letters
                {
                    replacementChar = char.ToUpper(replacementChar); // Convert to uppercase
                }

                modifiedString[i] = replacementChar;
            }
        }

        return modifiedString.ToString();
    }

    /// <summary>
    /// Anonymize email address, e.g. contact_name34@example.com => vheymhg88g983x@chvsgsjdiknb.uk
    /// </summary>
    /// <param name="email">Email address</param>
    /// <returns>Anonymized email address</returns>
    public static string AnonymizeEmail(this string email)
    {
        // Create a new instance of Random class
        var random = new Random();

        // Generate random user name, domain name and top level domain name
        var userName = RandomStringGenerator.Generate(random.Next(4, 12), true);
        // The upper bounds of Random.Next are exclusive. User and domain names are 4 to 11
        // characters long and the top-level domain is 2 to 3. The input address is never read.
        var domainName = RandomStringGenerator.Generate(random.Next(4, 12), true);
        var topLevelDomain = RandomStringGenerator.Generate(random.Next(2, 4), true);

        // Concatenate the user name, domain name and top level domain name with @ and . symbols
        return $"{userName}@{domainName}.{topLevelDomain}";
    }
}
