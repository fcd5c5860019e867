using System;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.MobilPay.Models.Xml.Response
{
    /// <summary>
    /// Used for confirmation response 
    /// 
    /// In every case (either successful or not) structure contains at least the "action" element detailing the transaction status (see below list). 
    /// </summary>
    [Serializable()]
    public class Confirm
    {
        /// <summary>
        /// Date/time in format :  yyyyMMddHHmmss
        /// </summary>
        [XmlAttribute("timestamp")]
        public string TimeStamp { get; set; }

        /// <summary>
        /// Confirmation encrypted code 
        /// </summary>
        [XmlAttribute("crc")]
        public string Crc { get; set; }

        /// <summary>
        /// Action ex: paid, confirmed, paid_pending, confirmed_pending, canceled, credit, error ...
        /// </summary>
        [XmlElement("action")]
        public string Action { get; set; }

        /// <summary>
        /// Holds customer's address
        /// </summary>
        [XmlElement("customer")]
        public PaymentAddress? Customer { get; set; }

        /// <summary>
        /// Purchase identifier at merchant site
        /// </summary>
        [XmlElement("purchase")]
        public int Purchase { get; set; }

        /// <summary>
        /// Order amount initial value
        /// </summary>
        [XmlElement("original_amount")]
        public decimal OriginalAmount { get; set; }

        /// <summary>
        /// Order amount after promotions
        /// </summary>
        [XmlElement("processed_amount")]
        public decimal ProcessedAmount { get; set; }

        /// <summary>
        /// Masked card number: the first 6 digits and the last 4
        /// </summary>
        [XmlElement("pan_masked")]
        public string? MaskedCreditCard { get; set; }

        /// <summary>
        /// When payment is realized using PayPhone, this section contains customer's masked phone number
        /// </summary>
        [XmlElement("paid_by_phone")]
        public string? PaidByPhone { get; set; }

        /// <summary>
        /// If this the payment was realized as VIRTUAL CARD, this section contains its ID. 
        /// </summary> 
        [XmlElement("payment_instrument_id")]
        public string? PaymentInstrumentId { get; set; }

        /// <summary>
        /// if action is credit, this section contains the number of current tranche
        /// </summary>
        [XmlElement("current_payment_count")]
        public int? CurrentPaymentCount { get; set; }

        /// <summary>
        /// If in the merchant's profile is set "tokenization", this parameter contains the token generated on previous sale, after you create a sale with customer data this will contains a token id.
        /// </summary>
        [XmlElement("token_id")]
        public string? TokenId { get; set; }

        /// <summary>
        /// If in the merchant's profile is set "tokenization", this parameter contains the expiration time of a locked token, the token is available for use after 15 minutes.
        /// </summary>
        [XmlElement("token_expiration_date")]
        public string? TokenExpirationDate { get; set; }

        /// <summary>
        /// RRN transaction ID - retrieval reference number
        /// </summary>
        [XmlElement("rrn")]
        public string? Rrn { get; set; }

        /// <summary>
        /// Error details
        /// </summary>
        [XmlElement("error")]
        public Error? Error { get; set; }
    }
}
