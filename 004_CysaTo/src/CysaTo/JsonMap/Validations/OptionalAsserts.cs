/*
 * Optional asserts for JTask chains: each overload turns a predicate expression into a
 * ValuePredicate, checks it against the JSON through MatchesJsonValue and returns the same JTask.
 */
using System;
using System.Linq.Expressions;
using CysaTo.JsonMap.Mappings;
using ExpressionBinding;
using JsonMapping3;

namespace CysaTo.JsonMap.Validations
{
    public static class OptionalAsserts
    {
        public static JTask OptionalAssert(this JTask jTask, Expression<Predicate<string>> assert)
        {
            return Assert(jTask, (ValuePredicate<string>) assert);
        }

        public static JTask OptionalAssert(this JTask jTask, Expression<Predicate<int>> assert)
        {
            return Assert(jTask, (ValuePredicate<int>) assert);
        }

        public static JTask OptionalAssert(this JTask jTask, Expression<Predicate<Newtonsoft.Json.Linq.JObject>> assert)
        {
            return Assert(jTask, (ValuePredicate<Newtonsoft.Json.Linq.JObject>) assert);
        }

        private static JTask Assert<T>(this JTask o, ValuePredicate<T> s)
        {
            // The match result is not used and no task is added, so a failed check neither stops
            // the chain nor shows up when it is awaited.
            JsonMapExtensions.MatchesJsonValue(o, s);
            return o;
        }
    }
}
