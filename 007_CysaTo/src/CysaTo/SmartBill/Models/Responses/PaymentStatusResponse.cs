namespace CysaTo.SmartBill.Models.Responses
{
    /// <summary>
    /// Response model for a payment status query; the three amounts are bound as returned by the
    /// service and are not checked against each other here.
    /// </summary>
    public class PaymentStatusResponse : SmartBillCloudResponse
    {
        public decimal InvoiceTotalAmount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal UnpaidAmount { get; set; }

        /// <summary>
        /// Converts the current instance of <see cref="PaymentStatusResponse"/> into a <see cref="PaymentStatus"/> object.
        /// </summary>
        /// <returns>A <see cref="PaymentStatus"/> object based on the current instance.</returns>
        public PaymentStatus ToPaymentStatus()
        {
            // Copies only the three amounts; the inherited Id, ErrorText, Message, Number, Series
            // and Url are not carried over.
            return new PaymentStatus
            {
                InvoiceTotalAmount = InvoiceTotalAmount,
                PaidAmount = PaidAmount,
                UnpaidAmount = UnpaidAmount
            };
        }
    }
}
