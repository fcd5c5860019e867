/*
 * Two string properties for a REST payload; Env_Key is read and written under the JSON name
 * env_key.
 */
using System.Text.Json.Serialization;

namespace CysaTo.MobilPay.Models.Rest
{
    public class RequestResponse
    {
        public string Data { get; set; }
        [JsonPropertyName("env_key")]
        public string Env_Key { get; set; }
    }
}
