using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace CysaTo.MobilPay.Soap
{
    public class Helpers
    {
        /// <summary>
        /// Hashing a string using md5 algorithm
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string Md5Hash(string password)
        {
            // Blank or whitespace-only input yields null rather than a hash, so callers must
            // handle a null result.
            if (string.IsNullOrWhiteSpace(password))
            {
                return null;
            }

            // The bytes depend on the platform's default encoding, so non-ASCII passwords can hash
            // differently on other hosts.
            var bytes = Encoding.Default.GetBytes(password);
            var hash = new MD5CryptoServiceProvider().ComputeHash(bytes);
            // x2 - produces a string of hexadecimal numbers
            var builder = new StringBuilder(hash.Length * 2);

            foreach (var b in hash)
            {
                // Lower-case hex, two characters per byte, so an MD5 result is always 32
                // characters.
                builder.Append(b.ToString("x2"));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Builds the account signature as the SHA-1 of the MD5 password hash followed by order id,
        /// amount, currency and account id, concatenated with no separators.
        /// </summary>
        public static string ComputeAccountHash(string password, string orderId, float? orderAmount, string orderCurrency, string accountId)
        {
            // Returns null if any part is missing, including an amount with no value, so no
            // signature is made from partial data.
            if (string.IsNullOrWhiteSpace(password) || string.IsNullOrWhiteSpace(orderId) ||
                !orderAmount.HasValue || string.IsNullOrWhiteSpace(orderCurrency) ||
                string.IsNullOrWhiteSpace(accountId))
            {
                return null;
            }

            var hash = Md5Hash(password);

            using (var sha1 = new SHA1Managed())
            {
                // The field order inside the string is part of the signature; reordering it
                // produces a different hash. The amount is written in the invariant culture.
                var digestValueBytes =
                    sha1.ComputeHash(
                        Encoding.UTF8.GetBytes($"{hash}{orderId}{orderAmount?.ToString(CultureInfo.InvariantCulture)}{orderCurrency}{accountId}"));
                // x2 - produces a string of hexadecimal numbers
                var builder = new StringBuilder(digestValueBytes.Length * 2);

                foreach (var b in digestValueBytes)
                {
                    builder.Append(b.ToString("x2"));
                }

                // Lower-case hex of a 20-byte SHA-1 digest, so always 40 characters.
                return builder.ToString();
            }
        }
    }
}
