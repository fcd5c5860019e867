/*
 * Contract for emailing a document, returning the outcome as a string.
 */
using CysaTo.SmartBill.Models;
using System.Threading.Tasks;

namespace CysaTo.SmartBill.Interfaces
{
    public interface IEmailService
    {
        Task<string> SendDocumentAsync(EmailDocument emailDocument);
    }
}
