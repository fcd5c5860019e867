/*
 * The base constructor fills the table first, then this constructor overwrites it with another
 * polynomial.
 */
using Checksums;

namespace Checksums.Crc32Variants {

    internal class Crc32C : Crc32 {

        internal Crc32C() {

            InitializeTable(2197175160u);
        }
    }
}
