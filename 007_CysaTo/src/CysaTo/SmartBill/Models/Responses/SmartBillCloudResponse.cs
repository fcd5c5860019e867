namespace CysaTo.SmartBill.Models.Responses
{
    /// <summary>
    /// Represents a response from the SmartBill Cloud service.
    /// </summary>
    public class SmartBillCloudResponse
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        public string? Id { get; set; }

        /// <summary>
        /// Gets or sets the error text.
        /// </summary>
        public string? ErrorText { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string? Message { get; set; }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        public string? Number { get; set; }

        /// <summary>
        /// Gets or sets the series.
        /// </summary>
        public string? Series { get; set; }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        public string? Url { get; set; }
    }
}
