/*
 * Groups a list of stock products with one warehouse; neither is initialised, so both start null.
 */
using System.Collections.Generic;
using CysaTo.SmartBill.Models;

namespace CysaTo.SmartBill.Dto
{
    public class StockDto
    {
        public List<StockProduct> Products { get; set; }
        public Warehouse Warehouse { get; set; }
    }
}
