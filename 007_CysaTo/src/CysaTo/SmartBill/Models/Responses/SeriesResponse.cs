using System.Collections.Generic;

namespace CysaTo.SmartBill.Models.Responses
{
    /// <summary>
    /// Represents a response containing information about series.
    /// </summary>
    public class SeriesResponse : SmartBillCloudResponse
    {
        /// <summary>
        /// List of series information.
        /// </summary>
        public List<SeriesInfo>? List { get; set; }
    }
}
