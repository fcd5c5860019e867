/*
 * Adds chainable optional array merges to a JTask: each overload takes an expression selecting a
 * target list from an array of one element type, plus an asynchronous merge callback taking one
 * element and one target item. The expression is converted to a PropertyAccessor and handed with
 * the callback to JsonMappingExtensions.TryMapArrayAsync, and the task it yields is appended to
 * the JTask with +. Because + builds a new JTask, each call returns the instance holding the new
 * task, and the chain must continue from that return value. Awaiting the last JTask waits for
 * every merge registered along the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CysaTo.JsonMap.Validations;
using JsonMapping;
using Newtonsoft.Json.Linq;
using PropertyAccessors;

namespace CysaTo.JsonMap.Mappings.Merges
{
    public static class AsyncOptionalArrayMerges
    {
        /// <summary>
        /// Every overload except the JObject one forwards to OptionalMerge, so they differ only in
        /// the element type that the accessor's source array and the callback's first parameter
        /// share.
        /// </summary>
        public static JTask Optional<T>(this JTask jTask, Expression<Func<string[], IList<T>>> mapping,
            Func<string, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<string[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<int[], IList<T>>> mapping,
            Func<int, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<int[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<long[], IList<T>>> mapping,
            Func<long, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<long[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<float[], IList<T>>> mapping,
            Func<float, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<float[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<double[], IList<T>>> mapping,
            Func<double, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<double[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<bool[], IList<T>>> mapping,
            Func<bool, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<bool[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<DateTime[], IList<T>>> mapping,
            Func<DateTime, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<DateTime[], IList<T>>) mapping, merge);
        }

        /// <summary>
        /// Nullable overloads type the callback parameter as the nullable type, so the callback
        /// must cope with a value that has no content; this code does no filtering of its own.
        /// </summary>
        public static JTask Optional<T>(this JTask jTask, Expression<Func<int?[], IList<T>>> mapping,
            Func<int?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<int?[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<long?[], IList<T>>> mapping,
            Func<long?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<long?[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<float?[], IList<T>>> mapping,
            Func<float?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<float?[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<double?[], IList<T>>> mapping,
            Func<double?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<double?[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<bool?[], IList<T>>> mapping,
            Func<bool?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<bool?[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<DateTime?[], IList<T>>> mapping,
            Func<DateTime?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<DateTime?[], IList<T>>) mapping, merge);
        }

        /// <summary>
        /// For arrays of objects the callback does not get the raw JObject: the lambda wraps each
        /// source element with MapAsync into a fresh JTask with no tasks, so the callback can chain
        /// further Optional and assert calls on the nested object and return that chain as its Task
        /// through the implicit conversion.
        /// </summary>
        public static JTask Optional<T>(this JTask jTask, Expression<Func<JObject[], IList<T>>> mapping,
            Func<JTask, T, Task> merge) where T : class, new()
        {
            // Calls TryMapArrayAsync directly instead of OptionalMerge because the callback's
            // first parameter is JTask rather than the element type JObject, and the adapter
            // lambda bridges the two signatures.
            return jTask + (Task) JsonMappingExtensions.TryMapArrayAsync<JObject, T>(jTask,
                (PropertyAccessor<JObject[], IList<T>>) mapping, (source, target) => merge(source.MapAsync(), target));
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<Guid[], IList<T>>> mapping,
            Func<Guid, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<Guid[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<Guid?[], IList<T>>> mapping,
            Func<Guid?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<Guid?[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<decimal[], IList<T>>> mapping,
            Func<decimal, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<decimal[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<decimal?[], IList<T>>> mapping,
            Func<decimal?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<decimal?[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<short[], IList<T>>> mapping,
            Func<short, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<short[], IList<T>>) mapping, merge);
        }

        public static JTask Optional<T>(this JTask jTask, Expression<Func<short?[], IList<T>>> mapping,
            Func<short?, T, Task> merge) where T : class, new()
        {
            return OptionalMerge(jTask, (PropertyAccessor<short?[], IList<T>>) mapping, merge);
        }

        /// <summary>
        /// Shared body for the typed overloads, with T as the source array element type and V as
        /// the target list item type.
        /// </summary>
        private static JTask OptionalMerge<T, V>(this JTask o, PropertyAccessor<T[], IList<V>> s,
            Func<T, V, Task> t) where V : class, new()
        {
            // o is passed as the JObject source because JTask derives from JObject; the returned
            // mapping task is cast to Task and added with +, so o keeps its own task list and only
            // the returned JTask sees the new task.
            return o + (Task) JsonMappingExtensions.TryMapArrayAsync(o, s, t);
        }
    }
}
