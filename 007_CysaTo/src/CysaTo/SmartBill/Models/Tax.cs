/*
 * A named tax with its percentage as a decimal.
 */
namespace CysaTo.SmartBill.Models
{
    public class Tax
    {
        public string Name { get; set; }
        public decimal Percentage { get; set; }
    }
}
