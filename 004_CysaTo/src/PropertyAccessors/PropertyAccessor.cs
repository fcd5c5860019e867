/*
 * Turns a member-access expression into a compiled getter and matching setter, both built once in
 * the constructor, and keeps the lambda's parameter name for callers that key on it.
 */
using System;
using System.Linq.Expressions;
using CysaTo.JsonMap.Exceptions;

namespace PropertyAccessors
{
    /// <summary>
    /// Encapsulates a property <see cref="Expression"/> into a <see cref="PropertyAccessor{EntityType, ValueType}"/>
    /// </summary>
    internal class PropertyAccessor<EntityType, ValueType>
    {
        public static implicit operator PropertyAccessor<EntityType, ValueType>(Expression<Func<EntityType, ValueType>> e) =>
            new PropertyAccessor<EntityType, ValueType>(e);


        public PropertyAccessor(Expression<Func<EntityType, ValueType>> e)
        {
            // The value parameter takes the body's type; for x => x.Name this builds (x, v) =>
            // x.Name = v, reusing the getter's parameter.
            var valueExpression = Expression.Parameter(e.Body.Type);

            // Expression.Assign needs an assignable body such as a field or writable property, or
            // construction throws.
            var setExpression = Expression.Lambda<Action<EntityType, ValueType>>(
                Expression.Assign(e.Body, valueExpression),
                e.Parameters[0],
                valueExpression);  

            _paramName = e.Parameters[0].Name;
                        
            //-- Captured, potentially costly operations
            _getter = e.Compile().Invoke;
            _setter = setExpression.Compile().Invoke;
        }

        public string GetParameterName() => _paramName;
        public ValueType GetValue( EntityType o ) => _getter(o);
        public void SetValue( EntityType o, ValueType v ) => _setter(o, v);

        private readonly string _paramName;
        private readonly Func<EntityType, ValueType> _getter;
        private readonly Action<EntityType, ValueType> _setter;
    }
}
