using System;
using System.Xml.Serialization;
using CysaTo.MobilPay.Models.Xml.Request;

namespace CysaTo.MobilPay.Models.Xml
{
    /// <summary>
    /// Details about the invoice for billing: amount and currency as attributes, then the
    /// description, contact info, items and exchange rates.
    /// </summary>
    [Serializable]
    public class Invoice
    {
        /// <summary>
        /// Required; currency of the amount
        /// </summary>
        [XmlAttribute("currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Required; amount to pay
        /// </summary>
        [XmlAttribute("amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Description of the payment
        /// </summary>
        [XmlElement("details")]
        public string Details { get; set; }

        /// <summary>
        /// Billing and shipping contacts
        /// </summary>
        [XmlElement("contact_info")]
        public ContactInfo ContactInfo { get; set; }

        /// <summary>
        /// Invoice lines, one "item" element each
        /// </summary>
        [XmlArray("items")]
        [XmlArrayItem("item")]
        public InvoiceItemCollection Items { get; set; }

        /// <summary>
        /// Exchange rates, one "rate" element each
        /// </summary>
        [XmlArray("exchange_rates")]
        [XmlArrayItem("rate")]
        public ExchangeRateCollection ExchangeRates { get; set; }
    }
}
