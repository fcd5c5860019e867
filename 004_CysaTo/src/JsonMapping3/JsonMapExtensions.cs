/*
 * Checks a JSON object against a ValuePredicate, using the predicate's lambda parameter name as
 * the property key.
 */
using CysaTo.JsonMap.Exceptions;
using ExpressionBinding;
using Newtonsoft.Json.Linq;

namespace JsonMapping3
{
    internal static class JsonMapExtensions
    {
        public static bool MatchesJsonValue<TEntity>(this JObject o, ValuePredicate<TEntity> s)
        {
            var t = o[s.GetParameterName()];
            if (t == null)
            {
                // A missing key counts as no match rather than an error.
                return false;
            }

            var value = t.Value<TEntity>();
            if( !s.Run(value) ){
                throw new ValueMismatchException(s.GetParameterName());
            }

            return true;
        }
    }
}
