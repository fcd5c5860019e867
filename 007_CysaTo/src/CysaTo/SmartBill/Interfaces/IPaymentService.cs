/*
 * Contract for recording payments and handling them afterwards; creation returns a
 * SmartBillCloudResponse, while receipt text, status and deletion take a cif plus a receipt id, a
 * series and number, or a model.
 */
using CysaTo.SmartBill.Models;
using CysaTo.SmartBill.Models.Responses;
using System.Threading.Tasks;

namespace CysaTo.SmartBill.Interfaces
{
    public interface IPaymentService
    {
        Task<SmartBillCloudResponse> CreatePaymentAsync
            (Payment payment);
        Task<string> GetReceiptTextAsync(string cif, string receiptId);
        Task<string> DeletePaymentByReceiptAsync
           (string cif, string seriesName, string number);
        /// <summary>
        /// Takes a PaymentToDelete model instead of a series and number.
        /// </summary>
        Task<string> DeletePaymentAsync
            (PaymentToDelete payment);
        Task<PaymentStatus> GetPaymentStatusAsync
            (string cif, string seriesName, string number);
    }
}
