/*
 * Extension methods that register an asynchronous, mandatory array-to-list mapping on a JTask.
 * Each public Required overload fixes one element type for the source array. It casts the caller's
 * lambda expression to a PropertyAccessor through that type's conversion operator and passes it,
 * with the per-element async conversion, to the private ArrayRequireAsync. That helper starts
 * JObjectMappingExtensions.MapValuesAsync and attaches a continuation that throws when the mapping
 * reports false. It then combines the continuation with the original JTask through JTask's +
 * operator and returns the result, so further Required calls can be chained on it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JsonMapping2;
using Newtonsoft.Json.Linq;
using PropertyAccessors;

namespace CysaTo.JsonMap.Mappings.Conversions
{
    /// <summary>
    /// The overloads differ only in the array element type. The compiler picks one from the
    /// lambda's parameter type and the conversion's argument type, so an element type not listed
    /// here has no Required overload in this class.
    /// </summary>
    public static class AsyncRequiredArrayConversions
    {
        /// <summary>
        /// Example: a lambda taking string[] and returning IList&lt;Foo&gt;, paired with a
        /// Func&lt;string, Task&lt;Foo&gt;&gt; conversion, resolves to this overload with T
        /// inferred as Foo. The lambda arrives as an expression tree, which the PropertyAccessor
        /// cast consumes.
        /// </summary>
        public static JTask Required<T>(this JTask jTask, Expression<Func<string[], IList<T>>> mapping,
            Func<string, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<string[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<int[], IList<T>>> mapping,
            Func<int, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<int[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<long[], IList<T>>> mapping,
            Func<long, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<long[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<float[], IList<T>>> mapping,
            Func<float, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<float[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<double[], IList<T>>> mapping,
            Func<double, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<double[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<bool[], IList<T>>> mapping,
            Func<bool, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<bool[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<DateTime[], IList<T>>> mapping,
            Func<DateTime, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<DateTime[], IList<T>>)mapping, conversion);

        /// <summary>
        /// The nullable element types start here. Their conversion delegates take the nullable
        /// type, so a conversion must cope with a null argument if MapValuesAsync passes one.
        /// </summary>
        public static JTask Required<T>(this JTask jTask, Expression<Func<int?[], IList<T>>> mapping,
            Func<int?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<int?[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<long?[], IList<T>>> mapping,
            Func<long?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<long?[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<float?[], IList<T>>> mapping,
            Func<float?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<float?[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<double?[], IList<T>>> mapping,
            Func<double?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<double?[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<bool?[], IList<T>>> mapping,
            Func<bool?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<bool?[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask,
            Expression<Func<DateTime?[], IList<T>>> mapping, Func<DateTime?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<DateTime?[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<Guid[], IList<T>>> mapping,
            Func<Guid, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<Guid[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<Guid?[], IList<T>>> mapping,
            Func<Guid?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<Guid?[], IList<T>>)mapping, conversion);

        /// <summary>
        /// With JObject as the element type, the conversion receives a Newtonsoft JObject for each
        /// element rather than a primitive value.
        /// </summary>
        public static JTask Required<T>(this JTask jTask, Expression<Func<JObject[], IList<T>>> mapping,
            Func<JObject, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<JObject[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<decimal[], IList<T>>> mapping,
            Func<decimal, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<decimal[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<decimal?[], IList<T>>> mapping,
            Func<decimal?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<decimal?[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<short[], IList<T>>> mapping,
            Func<short, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<short[], IList<T>>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<short?[], IList<T>>> mapping,
            Func<short?, Task<T>> conversion) =>
            jTask.ArrayRequireAsync((PropertyAccessor<short?[], IList<T>>)mapping, conversion);

        /// <summary>
        /// Both type parameters are inferred from the public overload's cast accessor and its
        /// conversion. Only the continuation returned by ContinueWith is combined into jTask, not
        /// the bool task from MapValuesAsync, so any failure surfaces through that continuation.
        /// </summary>
        private static JTask ArrayRequireAsync<TSource, TTarget>(this JTask jTask,
            PropertyAccessor<TSource[], IList<TTarget>> mapping, Func<TSource, Task<TTarget>> conversion) =>
            jTask + JObjectMappingExtensions.MapValuesAsync(jTask, mapping, conversion).ContinueWith(task =>
            {
                // The continuation runs only after the mapping task has finished, so reading
                // Result does not block. If the mapping task faulted or was cancelled, Result
                // rethrows wrapped in an AggregateException, and the continuation faults with that
                // instead.
                if (!task.Result)
                {
                    // A false result faults the continuation with MissingFieldException, carrying
                    // as its message whatever GetParameterName returns for this accessor.
                    throw new MissingFieldException(mapping.GetParameterName());
                }
            });
    }
}
