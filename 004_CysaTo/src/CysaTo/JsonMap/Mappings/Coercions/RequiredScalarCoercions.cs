/*
 * Adds chainable required-field checks to a JTask, one Required overload per scalar source type
 * plus JObject. Each overload casts the caller's expression tree to a PropertyAccessor of the
 * matching source and result types and passes it to RequiredInternal. RequiredInternal asks
 * JObjectExtensions.TryReadProperty to read the value through that accessor. It throws
 * MissingFieldException when the read fails, and otherwise returns the same JTask so further
 * mappings can be chained.
 */
using System;
using JsonBinding;
using Newtonsoft.Json.Linq;
using PropertyAccessors;

namespace CysaTo.JsonMap.Mappings.Coercions
{
    /// <summary>
    /// Static class, so its methods are only reachable as extension methods on JTask or by direct
    /// static calls.
    /// </summary>
    public static class RequiredScalarCoercions
    {

        /// <summary>
        /// The Func parameter type picks the overload and becomes TSource, the type the value is
        /// read as. Here that is string; the sibling overloads differ only in that type.
        /// </summary>
        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<string, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<string, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<int, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<int, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<long, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<long, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<float, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<float, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<double, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<double, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<bool, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<bool, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<DateTime, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<DateTime, T>)mapping);

        /// <summary>
        /// Nullable overloads keep the nullable type as TSource, so the accessor is built for int?
        /// rather than int.
        /// </summary>
        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<int?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<int?, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<long?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<long?, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<float?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<float?, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<double?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<double?, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<bool?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<bool?, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<DateTime?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<DateTime?, T>)mapping);

        /// <summary>
        /// Guid and Guid? get their own pair of overloads, with the same pattern as the numeric
        /// types.
        /// </summary>
        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<Guid, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<Guid, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<Guid?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<Guid?, T>)mapping);

        /// <summary>
        /// A JObject source passes the accessor with TSource set to JObject, so a nested object can
        /// be treated as a required field.
        /// </summary>
        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<JObject, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<JObject, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<decimal, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<decimal, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<decimal?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<decimal?, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<Int16, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<Int16, T>)mapping);

        public static JTask Required<T>(
            this JTask jTask,
            System.Linq.Expressions.Expression<Func<Int16?, T>> mapping) =>
                jTask.RequiredInternal((PropertyAccessor<Int16?, T>)mapping);

        /// <summary>
        /// Shared body for every overload. It is private, so callers reach it only through a typed
        /// Required overload and never pick TSource directly.
        /// </summary>
        private static JTask RequiredInternal<TSource, TResult>(
            this JTask jTask,
            PropertyAccessor<TSource, TResult> accessor)
        {
            // The check rests only on the boolean that TryReadProperty returns; no other condition
            // makes the field count as missing.
            if (!JObjectExtensions.TryReadProperty<TSource, TResult>(jTask, accessor))
            {
                // The message puts the accessor's parameter name between two MessageText entries,
                // so the exception names the lambda parameter the caller wrote.
                throw new MissingFieldException(
                    MessageText.Get(8) + accessor.GetParameterName() + MessageText.Get(30));
            }
            // Returning the same instance lets calls chain, as in
            // jTask.Required(...).Required(...); a failed check ends the chain with the exception.
            return jTask;
        }
    }
}
