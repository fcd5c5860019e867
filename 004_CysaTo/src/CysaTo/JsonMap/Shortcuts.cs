/*
 * Starts a JTask chain from a JObject and reads its integer id field.
 */
using System.Linq.Expressions;
using CysaTo.JsonMap.Mappings;
using Newtonsoft.Json.Linq;

namespace CysaTo.JsonMap
{
    public static class Shortcuts
    {
        // ReSharper disable once InconsistentNaming
        public static JTask MapAsync(this JObject jObject)
        {
            // Starts with an empty task list, so awaiting it at once completes immediately.
            return new JTask(jObject);
        }

        public static int Id(this JObject jObject)
        {
            return (int) jObject["id"];
        }
    }
}
