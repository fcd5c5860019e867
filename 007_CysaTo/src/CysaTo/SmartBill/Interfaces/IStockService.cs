/*
 * Contract for querying stock for a cif at a given date, taking a warehouse, product name and
 * product code, in blocking and asynchronous forms.
 */
using CysaTo.SmartBill.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CysaTo.SmartBill.Interfaces
{
    public interface IStockService
    {
        IList<Stock> GetStock(string cif, DateTime date,
            string warehouseName, string productName,
            string productCode);

        Task<IList<Stock>> GetStockAsync(string cif, DateTime date,
            string warehouseName, string productName,
            string productCode);
    }
}
