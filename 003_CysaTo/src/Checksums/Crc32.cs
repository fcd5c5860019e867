/*
 * Computes a table-driven 32-bit CRC over a byte range, sixteen bytes per step with a
 * one-byte-at-a-time tail. InitializeTable fills one lookup table from a polynomial, and
 * ComputeChecksum reads it; passing an earlier result back as crc continues that checksum.
 */
namespace Checksums {
    internal class Crc32 {

        private readonly uint[] table;

        internal Crc32() {

            // Sixteen slices of 256 entries, where slice s holds each byte's effect after 8*(s+1)
            // shift steps.
            table = new uint[4096];
            InitializeTable(3988292384u);
        }

        protected void InitializeTable(uint polynomial) {

            uint[] lookup = table;

            for (uint value = 0; value < 256; value++) {

                uint entry = value;

                for (int slice = 0; slice < 16; slice++) {

                    for (int bit = 0; bit < 8; bit++) {
                        entry = (entry & 1) == 1 ? polynomial ^ (entry >> 1) : entry >> 1;
                    }

                    // Each slice continues from the previous slice's entry, adding eight more
                    // shift steps.
                    lookup[slice * 256 + value] = entry;
                }
            }
        }

        public uint ComputeChecksum(uint crc, byte[] buffer, int offset, int count) {

            // Undoes the final inversion, so crc 0 starts from all ones and an earlier result
            // resumes; count 0 returns crc unchanged.
            uint current = uint.MaxValue ^ crc;
            uint[] lookup = table;

            for (; count >= 16; count -= 16) {


                uint part3 = lookup[768 + buffer[offset + 12]] ^ lookup[512 + buffer[offset + 13]] ^ lookup[256 + buffer[offset + 14]] ^ lookup[buffer[offset + 15]];
                uint part2 = lookup[1792 + buffer[offset + 8]] ^ lookup[1536 + buffer[offset + 9]] ^ lookup[1280 + buffer[offset + 10]] ^ lookup[1024 + buffer[offset + 11]];
                uint part1 = lookup[2816 + buffer[offset + 4]] ^ lookup[2560 + buffer[offset + 5]] ^ lookup[2304 + buffer[offset + 6]] ^ lookup[2048 + buffer[offset + 7]];

                // The byte at offset+i uses slice 15-i, and only the first four bytes mix with the
                // register.
                current = lookup[3840 + ((byte)current ^ buffer[offset])] ^ lookup[3584 + ((byte)(current >> 8) ^ buffer[offset + 1])] ^ lookup[3328 + ((byte)(current >> 16) ^ buffer[offset + 2])] ^
                    lookup[3072 + ((int)(current >> 24) ^ buffer[offset + 3])] ^ part1 ^ part2 ^ part3;

                offset += 16;
            }

            // Leftover bytes, for example 4 of 20, go through slice 0 one at a time.
            while ((count -= 1) >= 0) {
                current = lookup[(byte)(current ^ buffer[offset++])] ^ (current >> 8);
            }

            return current ^ uint.MaxValue;
        }
    }
}
