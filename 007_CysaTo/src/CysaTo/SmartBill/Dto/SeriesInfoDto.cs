/*
 * Pairs a series name and type with a next number held as a long.
 */
using System;

namespace CysaTo.SmartBill.Dto
{
    public class SeriesInfoDto
    {
        public string Name { get; set; }
        public long NextNumber { get; set; }
        public string Type { get; set; }
    }
}
