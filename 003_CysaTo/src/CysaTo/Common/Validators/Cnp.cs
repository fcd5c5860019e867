using System;

namespace CysaTo.Common.Validators
{
    public static class Cnp
    {
        /// <summary>
        /// A random 13-digit number that stands in for a personal numeric code once it is anonymized.
        /// </summary>
        public static long GenerateAnonymousCnp()
        {
            return Random.Shared.NextInt64(1_000_000_000_000L, 10_000_000_000_000L);
        }
    }
}
