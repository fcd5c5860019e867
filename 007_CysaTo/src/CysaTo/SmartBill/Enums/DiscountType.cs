/*
 * Discount kinds written to JSON through their EnumMember strings, so Valoric becomes "1" and
 * Procentual "2".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CysaTo.SmartBill.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DiscountType
    {
        [EnumMember(Value = "1")]
        Valoric = 1,
        [EnumMember(Value = "2")]
        Procentual = 2,
    }
}
