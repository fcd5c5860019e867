/*
 * Invoice counterpart of the estimate contract: create an invoice from an Invoice model, then find
 * it by cif, series name and number to get PDF bytes, delete, cancel or restore it.
 */
using CysaTo.SmartBill.Models;
using System.Threading.Tasks;

namespace CysaTo.SmartBill.Interfaces
{
    public interface IInvoiceService
    {
        Task<string> CreateInvoiceAsync(Invoice invoice);
        Task<byte[]> GetInvoicePdfAsync(string cif, string seriesName, string number);
        Task<string> DeleteInvoiceAsync(string cif, string seriesName, string number);
        Task<string> CancelInvoiceAsync(string cif, string seriesName, string number);
        Task<string> RestoreInvoiceAsync(string cif, string seriesName, string number);
    }
}
