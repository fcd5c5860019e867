/*
 * Contract for creating estimates and for acting on an existing one, found by cif, series name and
 * number: fetching its PDF bytes, deleting, cancelling or restoring it.
 */
using CysaTo.SmartBill.Models;
using System.Threading.Tasks;

namespace CysaTo.SmartBill.Interfaces
{
    public interface IEstimateService
    {
        Task<string> CreateEstimateAsync(Estimate estimate);
        Task<byte[]> GetEstimatePdfAsync(string cif, string seriesName, string number);
        Task<string> DeleteEstimateAsync(string cif, string seriesName, string number);
        Task<string> CancelEstimateAsync(string cif, string seriesName, string number);
        Task<string> RestoreEstimateAsync(string cif, string seriesName, string number);
    }
}
