/*
 * Payment methods written to JSON through their EnumMember strings, which can differ from the
 * member names; for example, BiletOrdin is written as "Bilet ordin".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CysaTo.SmartBill.Enums
{

    [JsonConverter(typeof(StringEnumConverter))]
    public enum PaymentType
    {
        [EnumMember(Value = "Chitanta")]
        Chitanta,
        [EnumMember(Value = "Bon")]
        Bon,
        [EnumMember(Value = "Card")]
        Card,
        /// <summary>
        /// Written as upper-case "CEC", not as the member name Cec.
        /// </summary>
        [EnumMember(Value = "CEC")]
        Cec,
        [EnumMember(Value = "Bilet ordin")]
        BiletOrdin,
        [EnumMember(Value = "Ordin plata")]
        OrdinPlata,
        [EnumMember(Value = "Mandat postal")]
        MandatPostal,
        [EnumMember(Value = "Alta incasare")]
        AltaIncasare,
    }
}
