/*
 * A document series: its name, its next number as a long, and its SeriesType.
 */
using CysaTo.SmartBill.Enums;

namespace CysaTo.SmartBill.Models
{
    public class SeriesInfo
    {
        public string Name { get; set; }
        public long NextNumber { get; set; }
        public SeriesType Type { get; set; }
    }
}
