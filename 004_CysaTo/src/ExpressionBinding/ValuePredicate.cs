/*
 * Compiles a predicate expression once and keeps its lambda parameter name beside the delegate, so
 * callers can fetch a value by that name and test it with Run.
 */
using System;
using System.Linq.Expressions;
using CysaTo.JsonMap.Exceptions;

namespace ExpressionBinding
{
    /// <summary>
    /// Encapsulates a predicate <see cref="Expression"/> into a <see cref="ValuePredicate{EntityType}"/>
    /// </summary>
    internal class ValuePredicate<EntityType>
    {
        public static implicit operator ValuePredicate<EntityType>(Expression<Predicate<EntityType>> e) =>
            new ValuePredicate<EntityType>(e);


        public ValuePredicate(Expression<Predicate<EntityType>> e)
        {
            _paramName = e.Parameters[0].Name;
            // Compilation happens here once; Run just invokes the stored delegate.
            _compiled = e.Compile().Invoke;
        }

        public string GetParameterName() => _paramName;
        public bool Run(EntityType o) => _compiled(o);

        private readonly string _paramName; 
        private readonly Func<EntityType, bool> _compiled;
    }
}
