/*
 * Turns strings into digests or derived keys. Hash encodes the text as UTF-8, runs the chosen SHA
 * or MD5 algorithm and returns the digest as hex text. The Pbkdf2 overloads encode their string
 * inputs as UTF-8 and pass them to DeriveKey, which runs PBKDF2 and returns size bytes.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CysaTo.Common.Encryption;

public class HashGenerator
{
    public enum HashType
    {
        Sha1Hash,
        Sha256Hash,
        Sha384Hash,
        Sha512Hash,
        Md5Hash
    }
        
    /// <summary>
    /// Each SHA case jumps to the shared code in Md5Hash, which uses MD5 when no algorithm is set
    /// yet. Input is hashed as UTF-8. With hexResult, bytes 0xAB 0x01 give "ab01";
    /// without it they give "AB01".
    /// </summary>
    public static string Hash(string input, HashType hashType, bool hexResult = true)
    {
        HashAlgorithm? hashAlgorithm = null;
            
        switch (hashType)
        {
            case HashType.Sha1Hash:
                hashAlgorithm = new SHA1Managed();
                goto case HashType.Md5Hash;
            case HashType.Sha256Hash:
                hashAlgorithm = new SHA256Managed();
                goto case HashType.Md5Hash;
            case HashType.Sha384Hash:
                hashAlgorithm = new SHA384Managed();
                goto case HashType.Md5Hash;
            case HashType.Sha512Hash:
                hashAlgorithm = new SHA512Managed();
                goto case HashType.Md5Hash;
            case HashType.Md5Hash:
                hashAlgorithm ??= MD5.Create();
                var inputBytes = Encoding.UTF8.GetBytes(input);
                var hash = hashAlgorithm?.ComputeHash(inputBytes);
                // Disposal comes after ComputeHash has returned its array, so the bytes formatted
                // below are unaffected.
                hashAlgorithm.Dispose();

                return hash == null
                    ? null
                    : !hexResult
                        ? BitConverter.ToString(hash).Replace("-", "")
                        : hash.Aggregate(string.Empty, (current, x) => current + $"{x:x2}");

            default:
                // Reached only for values outside the five members, such as (HashType)7.
                throw new ArgumentOutOfRangeException(nameof(hashType), hashType, null);
        }
    }

    #region PBKDF2
        
    public static byte[] Pbkdf2(string data, string salt, int iterations, int size = 64)
    {
        // The salt string becomes its UTF-8 bytes, so "ab" is the salt 0x61 0x62.
        return Pbkdf2(data, Encoding.UTF8.GetBytes(salt), iterations, size);
    }

    public static byte[] Pbkdf2(string data, byte[] salt, int iterations, int size = 64)
    {
        return DeriveKey(Encoding.UTF8.GetBytes(data), salt, iterations, size);
    }

    internal static byte[] DeriveKey(byte[] dataBytes, byte[] salt, int iterations, int size = 64)
    {
        // This constructor uses HMAC-SHA1; the same data, salt and iteration count always give the
        // same bytes, 64 of them by default.
        using var rfc2898DeriveBytes = new Rfc2898DeriveBytes(dataBytes, salt, iterations);
        return rfc2898DeriveBytes.GetBytes(size);
    }

    #endregion
}
