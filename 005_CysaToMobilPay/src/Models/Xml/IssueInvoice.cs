namespace CysaTo.MobilPay.Models.Xml
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This entity contains information about inovice sent to merchant in order to build a legal invoice 
    /// </summary>
    [Serializable()]
    public class IssueInvoice
    {
        /// <summary>
        /// Amount for this invoice
        /// </summary>
        [XmlElement("amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Currency
        /// </summary>
        [XmlElement("currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Invoice date
        /// </summary>
        [XmlElement("date")]
        public string Date { get; set; }

        /// <summary>
        /// Exchange rate used to calculate ammount
        /// </summary>
        [XmlElement("exchangeRate")]
        public decimal ExchangeRate { get; set; }
    }
}
