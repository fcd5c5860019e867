using System;
using System.Xml.Serialization;

namespace CysaTo.MobilPay.Models.Xml
{
    /// <summary>
    /// Card instrument contains virtual credit card data
    /// </summary>
    [Serializable()]
    public class InstrumentCard
    {
        /// <summary>
        /// Card name ( The name printed on card ) 
        /// </summary>
        [XmlElement("name")]
        public string? Name { get; set; }

        /// <summary>
        /// Card number
        /// </summary>
        [XmlElement("number")]
        public string? Number { get; set; }

        /// <summary>
        /// Year expiring (four digits spelled out; for example, the year 2008 is expressed as 2008).
        /// </summary>
        [XmlElement("exp_year")]
        public string? YearExpiring { get; set; }

        /// <summary>
        /// Month expiring (two digits representing the month; for example, the month of April is expressed as 04).
        /// </summary>
        [XmlElement("exp_month")]
        public string? MonthExpiring { get; set; }

        /// <summary>
        /// Code is printed on back of card 
        /// </summary>
        [XmlElement("cvv2")]
        public string Cvv2
        {
            get => this._cvv2;

            set
            {
                // An empty code is accepted only when Number starts with '6'. Number is read only
                // for an empty code, so set it first: a null or empty Number throws here.
                if (value.Length == 0 && this.Number[0] != '6')
                    throw new Exception("CVV2 must be set for other cards than Maestro (which its number starts with 6)");

                this._cvv2 = value;
            }
        }

        public InstrumentCard()
        {
            this.Name = string.Empty;
            // Assigned to the field, not the property, because the setter would read Number while
            // it is still null.
            this._cvv2 = string.Empty;
        }

        /// <summary>
        /// Cvv2 value
        /// </summary>
        private string _cvv2;

    }
}
