/*
 * Required asserts for JTask chains: each overload turns a predicate expression into a
 * ValuePredicate and checks it against the JSON with MatchesJsonValue, throwing when it does not
 * match.
 */
using System;
using System.Linq.Expressions;
using CysaTo.JsonMap.Exceptions;
using CysaTo.JsonMap.Mappings;
using ExpressionBinding;
using JsonMapping3;

namespace CysaTo.JsonMap.Validations
{
    public static class RequiredAsserts
    {
        public static JTask RequiredAssert(this JTask jTask, Expression<Predicate<string>> assert)
        {
            return Assert(jTask, (ValuePredicate<string>) assert);
        }

        public static JTask RequiredAssert(this JTask jTask, Expression<Predicate<int>> assert)
        {
            return Assert(jTask, (ValuePredicate<int>) assert);
        }

        public static JTask RequiredAssert(this JTask jTask, Expression<Predicate<Newtonsoft.Json.Linq.JObject>> assert)
        {
            return Assert(jTask, (ValuePredicate<Newtonsoft.Json.Linq.JObject>) assert);
        }

        private static JTask Assert<T>(this JTask o, ValuePredicate<T> s)
        {
            // This is the project's own MissingFieldException carrying the predicate's parameter
            // name; it is thrown during the call itself, not when the chain is awaited.
            if (!JsonMapExtensions.MatchesJsonValue(o, s)) throw new Exceptions.MissingFieldException(s.GetParameterName());

            return o;
        }
    }
}
