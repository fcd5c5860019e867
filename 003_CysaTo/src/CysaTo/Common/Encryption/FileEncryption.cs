/*
 * Encrypts and decrypts whole files with a password. EncryptFile writes a file that DecryptFile
 * reads back in the same order. EncryptFile first writes a random 16-byte IV and a random 16-byte
 * salt in clear. It then encrypts, with a 256-bit Rijndael key derived from the password and salt,
 * the 8-byte plaintext length, the HashTag marker, the file bytes and a SHA-256 hash of those
 * bytes. DecryptFile reads the IV and salt, derives the same key, checks the marker, copies
 * exactly the stored length in 128 KiB chunks and then compares the stored hash with one it
 * computes, reporting progress through the optional callback after each chunk.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace CysaTo.Common.Encryption;

public class FileEncryption
{
    /// <summary>
    /// Marker placed right after the length inside the encrypted data; a different value on
    /// decryption is treated as a wrong password.
    /// </summary>
    private const ulong HashTag = 12326356661190267066;

    private static readonly RandomNumberGenerator RandomNumberGenerator = new RNGCryptoServiceProvider();

    public delegate void CryptoProgressCallBack(int min, int max, int value);

    #region EncryptOrDecryptFile

    /// <summary>
    /// Compare, one byte at a time, the contents of two arrays.  Returns true if 
    /// the arrays are identical.  Return false if they are different.
    /// </summary>
    /// <param name="first">First byte array to compare</param>
    /// <param name="second">Second byte array to compare</param>
    /// <returns></returns>
    private static bool Compare(byte[] first, byte[] second)
    {
        // Lengths are checked first, so the index into second stays in range for every element of
        // first; two empty arrays compare equal.
        return first.Length == second.Length 
               && !first
                   .Where((t, i) => t != second[i])
                   .Any();
    }

    private static SymmetricAlgorithm CreateStandardSymmetricKeyAlgorithm(string password, byte[] salt)
    {
        // The same password and salt always give the same key, which is how DecryptFile rebuilds
        // the key from the salt stored in the file.
        var derivedKeyBytes = new Rfc2898DeriveBytes(password, salt, 1000);

        var fileEncAlgo = Rijndael.Create();
        // Set before the key so that GetBytes asks for 256 / 8 = 32 bytes; the block size stays at
        // the 128-bit default, matching the 16-byte IVs used below.
        fileEncAlgo.KeySize = 256; // For AES
        fileEncAlgo.Key = derivedKeyBytes.GetBytes(fileEncAlgo.KeySize / 8);
        fileEncAlgo.Padding = PaddingMode.PKCS7;

        return fileEncAlgo;
    }

    private static byte[] GenerateRandomBytes(int length)
    {
        var generatedBytes = new byte[length];

        RandomNumberGenerator.GetBytes(generatedBytes);

        return generatedBytes;
    }

    /// <summary>
    /// Encrypts a file using Rijndael algorithm.
    /// </summary>
    /// <param name="inFile">Input file</param>
    /// <param name="outFile">Output file</param>
    /// <param name="password">Password</param>
    /// <param name="callback">Delegate to CryptoProgressCallBack to notify progress of crypto operations</param>
    public static void EncryptFile(string inFile, string outFile, string password, CryptoProgressCallBack callback)
    {
        using var input = File.OpenRead(inFile);
        using var output = File.Create(outFile);
        var fileLength = input.Length;
        var intFileLength = (int)fileLength;
        var buffer = new byte[128 * 1024];
        var bytesDone = 0;

        // A fresh IV and salt on each call mean the same file and password give different output
        // each time.
        var rIv = GenerateRandomBytes(16);
        var saltBytes = GenerateRandomBytes(16);
        var fileAes = CreateStandardSymmetricKeyAlgorithm(password, saltBytes);
        fileAes.IV = rIv;

        // IV then salt, unencrypted; DecryptFile reads them back in this order as the first 32
        // bytes.
        output.Write(rIv, 0, rIv.Length);
        output.Write(saltBytes, 0, saltBytes.Length);

        HashAlgorithm hashAlgorithmFileEncrypt = SHA256.Create();

        // The second stream discards its output and only feeds the SHA-256 transform, so the
        // plaintext is hashed as it is encrypted.
        using (var cryptoStreamFileEncrypt = new CryptoStream(output, fileAes.CreateEncryptor(), CryptoStreamMode.Write))
        using (var cryptoStreamFileHash = new CryptoStream(Stream.Null, hashAlgorithmFileEncrypt, CryptoStreamMode.Write))
        {
            // write the original file length
            var binaryWriter = new BinaryWriter(cryptoStreamFileEncrypt);
            // Together with the next line this fills exactly the first 16-byte cipher block with
            // the Int64 length and the marker.
            binaryWriter.Write(fileLength);
            binaryWriter.Write((ulong)HashTag);

            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) != 0)
            {
                cryptoStreamFileEncrypt.Write(buffer, 0, read);
                cryptoStreamFileHash.Write(buffer, 0, read);

                bytesDone += read;

                if (callback != null)
                {
                    callback(0, intFileLength, bytesDone);
                }
            }

            // Closing the hash stream finishes the SHA-256 computation; Hash can only be read
            // after this.
            cryptoStreamFileHash.Flush();
            cryptoStreamFileHash.Close();

            var hash = hashAlgorithmFileEncrypt.Hash;

            cryptoStreamFileEncrypt.Write(hash, 0, hash.Length);
            cryptoStreamFileEncrypt.Flush();
            // Closing writes the final PKCS7-padded block; a 100-byte file gives 16+100+32 = 148
            // bytes, padded to 160, so 192 bytes with the IV and salt.
            cryptoStreamFileEncrypt.Close();
        }
    }

    /// <summary>
    /// Decrypts a file using Rijndael algorithm.
    /// </summary>
    /// <param name="inFile">Input file</param>
    /// <param name="outFile">Output file</param>
    /// <param name="password">Password</param>
    /// <param name="callback">Delegate to CryptoProgressCallBack to notify progress of crypto operations</param>
    public static void DecryptFile(string inFile, string outFile, string password, CryptoProgressCallBack callback)
    {
        using var input = File.OpenRead(inFile);
        using var output = File.Create(outFile);

        var intFileLength = (int)input.Length;
        var buffer = new byte[128 * 1024];
        var read = 0;
        var bytesDone = 0L;

        var rIV = new byte[16];
        // Reads the clear IV and salt in the order EncryptFile wrote them.
        input.Read(rIV, 0, 16);

        var saltBytes = new byte[16];
        input.Read(saltBytes, 0, 16);

        var fileSa = CreateStandardSymmetricKeyAlgorithm(password, saltBytes);
        fileSa.IV = rIV;
        const int fileHashLength = 32; // sha256 hash, size in bytes
        // Progress starts at 32 and is reported against the encrypted file's length, not the
        // plaintext length.
        var progress = fileHashLength;
        long fileLength;
        HashAlgorithm hashAlgorithm = SHA256.Create();

        using (var cryptoStream = new CryptoStream(input, fileSa.CreateDecryptor(), CryptoStreamMode.Read))
        using (var cryptoHashStream = new CryptoStream(Stream.Null, hashAlgorithm, CryptoStreamMode.Write))
        {
            var binaryReader = new BinaryReader(cryptoStream);
            fileLength = binaryReader.ReadInt64();
            var hashTag = (ulong)binaryReader.ReadUInt64();

            // A wrong key garbles the whole first block, which holds both the length and this
            // marker, so a mismatch throws before any file bytes are written.
            if (HashTag != hashTag)
            {
                throw new FileEncryptionException("HashTags not equal...likely wrong password");
            }

            // For 300000 bytes this gives 2 full chunks of 131072 and a remainder of 37856.
            var fileBytes = fileLength / 128 / 1024;
            var bFileBytes = fileLength % (128 * 1024);

            for (var i = 0; i < fileBytes; i++)
            {
                // With throwOnEndOfStream false a short stream returns fewer bytes; bytesDone
                // keeps the actual count for the length check at the end.
                read = cryptoStream.ReadAtLeast(buffer, buffer.Length, false);
                output.Write(buffer, 0, read);
                cryptoHashStream.Write(buffer, 0, read);

                progress += read;
                bytesDone += read;

                callback?.Invoke(0, intFileLength, progress);
            }

            if (bFileBytes > 0)
            {
                // Reads only the remainder, leaving the 32-byte hash that follows in the stream
                // for the comparison below.
                read = cryptoStream.ReadAtLeast(buffer.AsSpan(0, (int)bFileBytes), (int)bFileBytes, false);
                output.Write(buffer, 0, read);
                cryptoHashStream.Write(buffer, 0, read);

                progress += read;
                bytesDone += read;

                callback?.Invoke(0, intFileLength, progress);
            }

            cryptoHashStream.Flush();
            cryptoHashStream.Close();

            output.Flush();
            output.Close();

            var computedFileHash = hashAlgorithm.Hash;
            var readFileHash = new byte[(hashAlgorithm.HashSize / 8)];

            // The next decrypted bytes are the hash EncryptFile stored; a short read or any
            // differing byte throws.
            read = cryptoStream.ReadAtLeast(readFileHash, readFileHash.Length, false);
            if (readFileHash.Length != read ||
                !Compare(readFileHash, computedFileHash))
                throw new FileEncryptionException(
                    "Source file may be intentionally corrupted so decrypted file is garbage, or you tried to decrypt the file with the wrong password, e.g. encrypted with password 'a' but decrypted with password 'b'.");
        }

        // Throws when the data ended before the stored length was reached.
        if (bytesDone != fileLength)
        {
            throw new FileEncryptionException("Invalid file length");
        }
    }

    #endregion
}
