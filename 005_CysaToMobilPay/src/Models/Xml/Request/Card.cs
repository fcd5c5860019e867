/*
 * XML <order> root for a card request, adding invoice, split, recurrence and card elements to the
 * fields inherited from Abstract.
 */
using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml.Request
{
    [Serializable]
    [XmlRoot("order")]
    public class Card : Abstract
    {
        /// <summary>
        /// Details about invoice for billing;
        /// </summary>
        [XmlElement("invoice")]
        public Invoice Invoice { get; set; }

        /// <summary>
        /// Written as one &lt;split&gt; element that holds a &lt;destination&gt; element for each
        /// item of Split.
        /// </summary>
        [XmlArrayItem("destination")]
        [XmlArray("split")]
        public Split Split { get; set; }

        [XmlElement("recurrence")]
        public Recurrence Recurrence { get; set; }

        [XmlElement("card")]
        public InstrumentCard InstrumentCard { get; set; }
    }
}
