using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml
{
    /// <summary>
    /// It holds required data in case orders are recurrent
    /// </summary>
    [Serializable()]
    public class Recurrence
    {
        /// <summary>
        /// The period between payments. Specify the recurring period in calendar days
        /// </summary>
        [XmlAttribute("interval_day")]
        public int IntervalDay { get; set; }

        /// <summary>
        /// Total number of payments
        /// </summary>
        [XmlAttribute("payments_no")]
        public int PaymentsNumber { get; set; }
    }
}
