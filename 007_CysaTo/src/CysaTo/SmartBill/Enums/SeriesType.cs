/*
 * Document series kinds written to JSON as single letters: Invoice as "f", Proforma as "p" and
 * Receipt as "c".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CysaTo.SmartBill.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SeriesType
    {
        [EnumMember(Value = "f")]
        Invoice,
        [EnumMember(Value = "p")]
        Proforma,
        [EnumMember(Value = "c")]
        Receipt
    }
}
