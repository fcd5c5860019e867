/*
 * Tests for the shared helpers: string transforms, chunking, anonymizers, currency formatting,
 * password and hash generators, amounts written as words, password-based file encryption and
 * CRC-32 checksums. Each test calls static helpers or extension methods directly and compares the
 * results with fixed expected values. The only process-wide state touched is the current culture,
 * which the currency test sets and then restores in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Checksums;
using Checksums.Crc32Variants;
using CysaTo.Common.Encryption;
using CysaTo.Common.Extensions;
using CysaTo.Common.Generators;
using Xunit;

namespace CysaTo.Tests;

public class CommonTests
{
    [Fact]
    public void StringExtensions_TransformText()
    {
        // Accented letters fold to their base letters, and input made only of whitespace comes
        // back unchanged.
        Assert.Equal("Sarata Tirgu", "Sărata Tîrgu".RemoveDiacritics());
        Assert.Equal(" ", " ".RemoveDiacritics());
        Assert.Equal("a &lt; b", "a < b".EscapeXml());
        Assert.Equal("plain", "plain".EscapeXml());
        Assert.Equal("Fish &amp; Chips", "Fish & Chips".EscapeXml());
        Assert.Equal("say &quot;hi&quot;", "say \"hi\"".EscapeXml());
        // Each entity is decoded once, so &amp;lt; becomes the literal text &lt; and not <.
        Assert.Equal("<a & 'b'> &lt;", "&lt;a &amp; &apos;b&apos;&gt; &amp;lt;".UnescapeXml());
        Assert.Equal("cba", "abc".ReverseString());
        Assert.Equal("abc", " a\tb\nc ".RemoveWhitespace());
        // The cedilla forms ş and ţ become the comma-below forms ș and ț and the result is trimmed
        // by default; passing false keeps the surrounding spaces, and empty input gives null.
        Assert.Equal("ș ț", " ş ţ ".SanitizeDiacritics());
        Assert.Equal(" ș ", " ş ".SanitizeDiacritics(false));
        Assert.Null("".SanitizeDiacritics());
        // ToTitleCase takes a culture name and also drops the trailing space.
        Assert.Equal("Hello World", "hello world ".ToTitleCase("en-US"));
        Assert.Equal("Hello", "hello".ToFirstLetterUppercase());
        Assert.Equal(string.Empty, string.Empty.ToFirstLetterUppercase());
        Assert.Equal("a_b", "a/b".SanitizeFileName());
        // A bare reserved device name becomes a single underscore, but the same name with an
        // extension passes through unchanged.
        Assert.Equal("_", "con".SanitizeFileName());
        Assert.Equal("con.txt", "con.txt".SanitizeFileName());
        // The whole <b> tag is removed, so only the text outside the angle brackets remains.
        Assert.Equal("ac", "a<b>c".StripHtml());
    }

    [Fact]
    public void SplitBy_ChunksTextAndRejectsBadInput()
    {
        Assert.Equal(new[] { "abc", "def", "g" }, "abcdefg".SplitBy(3));
        // ToList enumerates the result so that any check made during iteration also runs inside
        // the lambda; empty input throws ArgumentNullException and a chunk size of 0 throws
        // ArgumentException.
        Assert.Throws<ArgumentNullException>(() => "".SplitBy(3).ToList());
        Assert.Throws<ArgumentException>(() => "abc".SplitBy(0).ToList());
    }

    [Fact]
    public void Anonymize_KeepsShapeAndEmailIsRandomLowerCase()
    {
        // Length and the case of each letter are kept, and so are spaces and punctuation; the
        // digit is also replaced, so only " -" is left as non-letters in the 7-character result.
        var anonymized = "Ab1 x-Y".Anonymize();
        Assert.Equal(7, anonymized.Length);
        Assert.Equal(" -", new string(anonymized.Where(c => !char.IsLetter(c)).ToArray()));
        Assert.True(char.IsUpper(anonymized[0]) && char.IsUpper(anonymized[6]));

        var email = "contact_name34@example.com".AnonymizeEmail();
        // The result is two lowercase alphanumeric parts of 4 to 11 characters and a suffix of 2
        // or 3 characters, and it differs between calls.
        Assert.Matches("^[a-z0-9]{4,11}@[a-z0-9]{4,11}\\.[a-z0-9]{2,3}$", email);
        Assert.NotEqual(email, "contact_name34@example.com".AnonymizeEmail());
    }

    [Fact]
    public void CurrencyStringAndFirstOrNull()
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // Invariant culture fixes the group separator as a comma; whole amounts drop their
            // decimals (1.00 gives "1"), while fractional amounts keep two digits (1234.5 gives
            // "1,234.50").
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("1,234", 1234m.ToCurrencyString());
            Assert.Equal("1,234.50", 1234.5m.ToCurrencyString());
            Assert.Equal("1", 1.00m.ToCurrencyString());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        Assert.Null(Array.Empty<string>().FirstOrNull());
        Assert.Equal("a", new[] { "a", "b" }.FirstOrNull());
    }

    [Fact]
    public void StrongPasswordGenerator_HonoursLengthAndRange()
    {
        // With false as the second argument, every character is a letter or a digit and each of
        // the three classes appears at least once.
        var password = StrongPasswordGenerator.Generate(20, false);
        Assert.Equal(20, password!.Length);
        Assert.True(password.All(char.IsLetterOrDigit));
        Assert.Contains(password, char.IsUpper);
        Assert.Contains(password, char.IsLower);
        Assert.Contains(password, char.IsDigit);

        // The two-int overload picks a length in the inclusive range; a minimum of 0, or a minimum
        // above the maximum, gives null instead of throwing.
        var ranged = StrongPasswordGenerator.Generate(10, 12);
        Assert.InRange(ranged!.Length, 10, 12);
        Assert.InRange(StrongPasswordGenerator.Generate()!.Length, 8, 128);

        Assert.Null(StrongPasswordGenerator.Generate(0, 5));
        Assert.Null(StrongPasswordGenerator.Generate(6, 5));
    }

    [Fact]
    public void NumberRepresenting_WritesAmountsInWords()
    {
        // True as the third constructor argument gives space-separated words; the culture name
        // selects the currency words.
        string Words(decimal amount, string currency = "uk-UA") => new NumberRepresenting(amount, currency, true).ToString();

        // The currency noun agrees with the last number word: 21 takes the singular, 42 the "few"
        // form, and 11 and 245 the "many" form.
        Assert.Equal("двадцять одна гривня", Words(21m));
        Assert.Equal("сорок дві гривні", Words(42m));
        Assert.Equal("одинадцять гривень", Words(11m));
        Assert.Equal("двісті сорок п’ять гривень", Words(245m));
        Assert.Equal("дві тисячі двадцять шість гривень", Words(2026m));
        Assert.Equal("сорок п’ять тисяч шістсот сімдесят вісім гривень", Words(45678m));
        Assert.Equal("один мільйон двісті п’ятдесят тисяч гривень", Words(1250000m));
        // A fractional amount adds the minor unit after "і", so 12.34 gives 12 hryvnias and 34
        // kopecks.
        Assert.Equal("дванадцять гривень і тридцять чотири копійки", Words(12.34m));
        Assert.Equal("одна dollar", Words(1m, "en-US"));
        Assert.Equal("п’ять рублей", Words(5m, "ru-RU"));
        Assert.Equal("двадцять п’ять з гривень", new NumberRepresenting(25m, "uk-UA", true, true).ToString());
        // Without the third argument, the words are joined with no spaces between them.
        Assert.Equal("двадцятьп’ятьгривень", new NumberRepresenting(25m, "uk-UA").ToString());
    }

    [Theory]
    [InlineData(HashGenerator.HashType.Md5Hash, "900150983cd24fb0d6963f7d28e17f72")]
    [InlineData(HashGenerator.HashType.Sha1Hash, "a9993e364706816aba3e25717850c26c9cd0d89d")]
    [InlineData(HashGenerator.HashType.Sha256Hash, "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad")]
    [InlineData(HashGenerator.HashType.Sha384Hash, "cb00753f45a35e8bb5a03d699ac65007272c32ab0eded1631a8b605a43ff5bed8086072ba1e7cc2358baeca134c825a7")]
    [InlineData(HashGenerator.HashType.Sha512Hash, "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f")]
    public void Hash_GivesKnownDigestInBothCasings(HashGenerator.HashType type, string digest)
    {
        // Both digests are of the ASCII text "abc": lowercase hex is the default, and passing
        // false gives uppercase.
        Assert.Equal(digest, HashGenerator.Hash("abc", type));
        Assert.Equal(digest.ToUpperInvariant(), HashGenerator.Hash("abc", type, false));
    }

    [Fact]
    public void Pbkdf2_MatchesPublishedVector()
    {
        // Both calls use password "password", salt "salt" and a 20-byte output; they cover 1 and 2
        // iterations and the string and byte-array salt overloads.
        Assert.Equal("0c0420aeb2698345cf5eac70bf2d83c965ad8ee6", Convert.ToHexStringLower(HashGenerator.Pbkdf2("password", "salt", 1, 20)));
        Assert.Equal("ea600e44311f192490414fa62d3027f05da0c066", Convert.ToHexStringLower(HashGenerator.Pbkdf2("password", Encoding.UTF8.GetBytes("salt"), 2, 20)));
    }

    [Theory]
    [InlineData(100)]
    [InlineData(300000)]
    public void FileEncryption_RoundTrips(int size)
    {
        // Each case gets its own temporary directory, which is deleted with its contents even when
        // an assertion fails.
        var directory = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var plain = Path.Combine(directory, "plain");
            var encrypted = Path.Combine(directory, "encrypted");
            var decrypted = Path.Combine(directory, "decrypted");
            var bytes = new byte[size];
            // Seeding Random with the size makes the data repeatable for each case.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(plain, bytes);
            var progress = 0;

            // The last value the progress callback receives must equal the plaintext size.
            FileEncryption.EncryptFile(plain, encrypted, "secret", (_, _, value) => progress = value);
            Assert.Equal(size, progress);
            // For size 100, integer division gives (16 + 100 + 32) / 16 * 16 = 148 / 16 * 16 =
            // 144, so the file must be 32 + 144 + 16 = 192 bytes.
            Assert.Equal(32 + (16 + size + 32) / 16 * 16 + 16, new FileInfo(encrypted).Length);

            // In the 100-byte case, a longer existing output file must be fully replaced, leaving
            // no stale trailing zeros.
            File.WriteAllBytes(decrypted, new byte[5000]);
            FileEncryption.DecryptFile(encrypted, decrypted, "secret", null);
            Assert.Equal(bytes, File.ReadAllBytes(decrypted));

            // The wrong password goes to a new path, so the good output file is left untouched.
            Assert.Throws<FileEncryptionException>(() => FileEncryption.DecryptFile(encrypted, decrypted + "2", "wrong", null));
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }

    [Fact]
    public void Crc32_GivesStandardCheckValues()
    {
        var digits = Encoding.ASCII.GetBytes("123456789");
        var fox = Encoding.ASCII.GetBytes("The quick brown fox jumps over the lazy dog");

        // Every checksum starts from seed 0 over the whole buffer; Crc32 and Crc32C give different
        // values for the same bytes.
        Assert.Equal(0xCBF43926u, new Crc32().ComputeChecksum(0, digits, 0, digits.Length));
        Assert.Equal(0x414FA339u, new Crc32().ComputeChecksum(0, fox, 0, fox.Length));
        Assert.Equal(0xE3069283u, new Crc32C().ComputeChecksum(0, digits, 0, digits.Length));
        Assert.Equal(0x22620404u, new Crc32C().ComputeChecksum(0, fox, 0, fox.Length));
    }
}
