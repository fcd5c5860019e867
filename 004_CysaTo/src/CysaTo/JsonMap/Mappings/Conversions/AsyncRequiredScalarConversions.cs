/*
 * Extension methods that register an asynchronous, mandatory single-value mapping on a JTask, the
 * scalar counterpart of the array conversions. Each public Required overload fixes one source
 * type, casts the caller's expression to a PropertyAccessor for that source and target, and
 * forwards it with the async conversion to the private ScalarRequireAsync. That helper runs
 * JObjectMappingExtensions.MapValueAsync and adds a continuation that throws when the mapping
 * reports false. It then joins that continuation onto the JTask with JTask's + operator and
 * returns the result.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JsonMapping2;
using Newtonsoft.Json.Linq;
using PropertyAccessors;

namespace CysaTo.JsonMap.Mappings.Conversions
{
    /// <summary>
    /// The overload set matches the array version's twenty element types one for one, using plain
    /// values instead of arrays. Here the mapping expression yields T itself rather than
    /// IList&lt;T&gt;.
    /// </summary>
    public static class AsyncRequiredScalarConversions
    {
        /// <summary>
        /// Example: an Expression&lt;Func&lt;string, Guid&gt;&gt; paired with a Func&lt;string,
        /// Task&lt;Guid&gt;&gt; conversion picks this overload with T = Guid. The expression and
        /// the conversion must agree on string as the source type, or a different overload applies,
        /// or none at all.
        /// </summary>
        public static JTask Required<T>(this JTask jTask, Expression<Func<string, T>> mapping,
            Func<string, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<string, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<int, T>> mapping,
            Func<int, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<int, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<long, T>> mapping,
            Func<long, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<long, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<float, T>> mapping,
            Func<float, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<float, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<double, T>> mapping,
            Func<double, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<double, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<bool, T>> mapping,
            Func<bool, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<bool, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<DateTime, T>> mapping,
            Func<DateTime, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<DateTime, T>)mapping, conversion);

        /// <summary>
        /// From here the source types are nullable, so each conversion receives a nullable argument
        /// and must handle null if MapValueAsync passes one.
        /// </summary>
        public static JTask Required<T>(this JTask jTask, Expression<Func<int?, T>> mapping,
            Func<int?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<int?, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<long?, T>> mapping,
            Func<long?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<long?, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<float?, T>> mapping,
            Func<float?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<float?, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<double?, T>> mapping,
            Func<double?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<double?, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<bool?, T>> mapping,
            Func<bool?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<bool?, T>)mapping, conversion);

        public static JTask
            Required<T>(this JTask jTask, Expression<Func<DateTime?, T>> mapping,
                Func<DateTime?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<DateTime?, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<Guid, T>> mapping,
            Func<Guid, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<Guid, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<Guid?, T>> mapping,
            Func<Guid?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<Guid?, T>)mapping, conversion);

        /// <summary>
        /// JObject as the source type lets the conversion take a whole Newtonsoft JObject instead
        /// of a primitive value.
        /// </summary>
        public static JTask Required<T>(this JTask jTask, Expression<Func<JObject, T>> mapping,
            Func<JObject, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<JObject, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<decimal, T>> mapping,
            Func<decimal, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<decimal, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<decimal?, T>> mapping,
            Func<decimal?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<decimal?, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<short, T>> mapping,
            Func<short, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<short, T>)mapping, conversion);

        public static JTask Required<T>(this JTask jTask, Expression<Func<short?, T>> mapping,
            Func<short?, Task<T>> conversion) =>
            jTask.ScalarRequireAsync((PropertyAccessor<short?, T>)mapping, conversion);

        /// <summary>
        /// This helper calls MapValueAsync, the single-value variant, where the array helper calls
        /// MapValuesAsync. Its bool result alone decides whether the continuation throws.
        /// </summary>
        private static JTask ScalarRequireAsync<TSource, TTarget>(this JTask jTask,
            PropertyAccessor<TSource, TTarget> mapping, Func<TSource, Task<TTarget>> conversion) =>
            jTask + JObjectMappingExtensions.MapValueAsync(jTask, mapping, conversion).ContinueWith(task =>
            {
                // Reading Result here does not block, because ContinueWith starts only once the
                // mapping task is complete. A faulted or cancelled mapping makes Result rethrow
                // inside an AggregateException, which then faults the continuation.
                if (!task.Result)
                {
                    // When the mapping reports false, the continuation faults with
                    // MissingFieldException, whose message is the text GetParameterName returns
                    // for the accessor.
                    throw new MissingFieldException(mapping.GetParameterName());
                }
            });
    }
}
