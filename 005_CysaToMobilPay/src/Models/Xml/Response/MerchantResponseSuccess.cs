namespace CysaTo.MobilPay.Models.Xml.Response
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This is returned when payment has been processed
    /// 
    /// If MobilPay must give any reply, then this xml will be filled and returned.
    /// 
    /// (2) If payment is successfully completed, then merchantsite page should send back a page containing following normalized file:
    /// 
    /// <crc>"some error return message or text "</crc>
    /// </summary>
    [Serializable()]
    [XmlRoot("crc")]
    public class MerchantResponseSuccess
    {
        /// <summary>
        /// A short message describing what happened with response.
        /// For permanent errors (eg. there was an error parsing request), this field will contain details about it that has to be printed back somewhere to developers. 
        /// For temporary errors use this field for storing extra data as merchant decides. 
        /// For all other cases this message can be used to carry values a merchant wants to serve
        /// </summary>
        [XmlText]
        public string? Message { get; set; }
    }
}
