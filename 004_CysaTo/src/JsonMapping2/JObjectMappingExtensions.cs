/*
 * Looks up the JSON property named by the accessor's GetParameterName, converts it to the source
 * type, runs the given transform, and passes both the raw and transformed values to SetValue; a
 * missing property returns false.
 */
using Newtonsoft.Json.Linq;
using PropertyAccessors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JsonMapping2
{
    internal static class JObjectMappingExtensions
    {
        public static bool MapValue<TSource, TTarget>(this JObject o, PropertyAccessor<TSource, TTarget> s, Func<TSource, TTarget> t)
        {
            var j = o[s.GetParameterName()];
            // A property holding JSON null is still a token, so only a missing name stops here.
            if (j == null) return false;
            var obj = j.Value<TSource>();
            s.SetValue(obj, t(obj));

            return true;
        }

        public static bool MapValues<TSource, TTarget>(this JObject o, PropertyAccessor<TSource[], IList<TTarget>> s, Func<TSource, TTarget> t)
        {
            var j = o[s.GetParameterName()];
            if (j == null) return false;
            // The token is enumerated twice, so the raw and transformed arrays share element
            // order.
            var objs = j.Values<TSource>().ToArray();
            s.SetValue(objs, j.Values<TSource>().Select(t).ToArray());

            return true;
        }

        public static async Task<bool> MapValueAsync<TSource, TTarget>(this JObject o, PropertyAccessor<TSource, TTarget> s, Func<TSource, Task<TTarget>> t)
        {
            var j = o[s.GetParameterName()];
            if (j == null) return false;
            var obj = j.Value<TSource>();
            s.SetValue(obj, await t(obj));

            return true;
        }

        public static async Task<bool> MapValuesAsync<TSource, TTarget>(this JObject o, PropertyAccessor<TSource[], IList<TTarget>> s, Func<TSource, Task<TTarget>> t)
        {
            var j = o[s.GetParameterName()];
            if (j == null) return false;
            var objs = j.Values<TSource>().ToArray();
            // WhenAll starts every transform first and keeps results in source order; if any
            // fails, SetValue is skipped and the exception propagates.
            s.SetValue(objs, await Task.WhenAll(j.Values<TSource>().Select(t)));

            return true;
        }
    }
}
