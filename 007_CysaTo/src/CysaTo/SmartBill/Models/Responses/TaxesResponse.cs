using System.Collections.Generic;

namespace CysaTo.SmartBill.Models.Responses
{
    /// <summary>
    /// Represents a response containing information about taxes.
    /// </summary>
    public class TaxesResponse : SmartBillCloudResponse
    {
        /// <summary>
        /// Gets or sets the list of taxes.
        /// </summary>
        public List<Tax>? Taxes { get; set; }
    }
}
