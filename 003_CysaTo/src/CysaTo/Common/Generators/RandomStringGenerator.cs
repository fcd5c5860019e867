/*
 * Draws length characters from 62 letters and digits with a cryptographic generator; a length of 0
 * gives an empty string, and lowerCase folds capitals down.
 */
using System.Security.Cryptography;

namespace CysaTo.Common.Generators
{
    public static class RandomStringGenerator
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static string Generate(int length, bool lowerCase)
        {
            var result = RandomNumberGenerator.GetString(Characters, length);

            return lowerCase
                ? result.ToLowerInvariant()
                : result;
        }
    }
}
