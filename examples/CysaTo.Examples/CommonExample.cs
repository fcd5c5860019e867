/*
 * Console demo of the common utilities: text helpers, password and hash generators,
 * number-to-words, and a file encryption round trip inside a temporary directory.
 */
using System.Text;
using CysaTo.Common.Encryption;
using CysaTo.Common.Extensions;
using CysaTo.Common.Generators;

namespace CysaTo.Examples;

public static class CommonExample
{
    public static void Run()
    {
        Console.WriteLine("== 003 common utilities ==");
        Console.WriteLine($"RemoveDiacritics: {"Brașov, Târgu Mureș".RemoveDiacritics()}");
        Console.WriteLine($"SplitBy: {string.Join("|", "abcdefg".SplitBy(3))}");
        Console.WriteLine($"AnonymizeEmail: {"contact_name34@example.com".AnonymizeEmail()}");
        Console.WriteLine($"Password: {StrongPasswordGenerator.Generate(16)}");
        Console.WriteLine($"In words: {new NumberRepresenting(12.34m, "en-US", true)}");
        Console.WriteLine($"SHA-256: {HashGenerator.Hash("abc", HashGenerator.HashType.Sha256Hash)}");

        // A fresh temporary subdirectory keeps these files apart from other runs and lets one
        // recursive delete clean them all up.
        var directory = Directory.CreateTempSubdirectory().FullName;
        var plain = Path.Combine(directory, "note.txt");
        File.WriteAllText(plain, "A short note kept encrypted.", Encoding.UTF8);
        // Both calls pass the same password and a null last argument, and the round trip prints
        // the text written above.
        FileEncryption.EncryptFile(plain, plain + ".enc", "secret", null);
        FileEncryption.DecryptFile(plain + ".enc", plain + ".dec", "secret", null);
        Console.WriteLine($"Decrypted: {File.ReadAllText(plain + ".dec")}");
        // Removes the directory together with the plain, encrypted and decrypted files.
        Directory.Delete(directory, true);
    }
}
