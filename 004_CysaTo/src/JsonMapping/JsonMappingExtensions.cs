/*
 * Maps properties of a JSON object onto target objects through a property accessor and a
 * caller-supplied merge callback. The single variants read one token by the accessor's parameter
 * name, look up a target for that key, create and store one if none is found, then merge into it.
 * The array variants read every element of the token, build a new target for each element, and
 * pass the source and target arrays to the accessor together. Each returns false when the property
 * is absent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PropertyAccessors;

namespace JsonMapping
{
	static class JsonMappingExtensions
	{
		public static bool TryMapSingle<TSource, TTarget>(this JObject o, PropertyAccessor<TSource, TTarget> s, Action<TSource, TTarget> t)
			where TTarget : class
		{
			JToken token = o[s.GetParameterName()];
			// A missing property returns false before the accessor is queried, so the callback
			// never runs.
			if (token == null) return false;
			
			TSource key = token.Value<TSource>();
			TTarget client = s.GetValue(key);
			// When the lookup yields null, a new target is created and stored under the key before
			// merging, so the callback always receives a non-null object.
			if( client == null ) { s.SetValue(token.Value<TSource>(), client = Activator.CreateInstance<TTarget>()); }

			t(key, client);

			return true;
		}
		
		public static bool TryMapArray<TSource, TTarget>(this JObject o, PropertyAccessor<TSource[], IList<TTarget>> s, Action<TSource, TTarget> t)
			where TTarget : class, new()
		{
			var binder = new SyncItemConverter<TSource, TTarget> { merge = t };
			
			JToken token = o[s.GetParameterName()];
			if( token == null ) return false;

			var source = token.Values<TSource>().ToArray();
			
			s.SetValue(source, source.Select(binder.CreateAndMerge).ToArray());
			return true;
		}
		
		public static async Task<bool> TryMapSingleAsync<TSource, TTarget>(this JObject o, PropertyAccessor<TSource, TTarget> s, Func<TSource, TTarget, Task> t)
			where TTarget : class
		{
			JToken token = o[s.GetParameterName()];
			if( token == null ) return false;
			
			TSource key = token.Value<TSource>();
			TTarget client = s.GetValue(key);
			if( client == null ) { s.SetValue(token.Value<TSource>(), client = Activator.CreateInstance<TTarget>()); }

			await t(key, client);

			return true;
		}

		/// <summary>
		/// Task.WhenAll runs all merges and keeps results in source order; if any merge fails, the
		/// await throws and SetValue is never reached.
		/// </summary>
		public static async Task<bool> TryMapArrayAsync<TSource, TTarget>(this JObject o, PropertyAccessor<TSource[], IList<TTarget>> s, Func<TSource, TTarget, Task> t)
			where TTarget : class, new()
		{
			var transform = new AsyncItemConverter<TSource, TTarget> { asyncMerge = t };
			
			JToken token = o[s.GetParameterName()];
			if( token == null ) return false;

			var source = token.Values<TSource>().ToArray();
			
			s.SetValue(source, await Task.WhenAll(source.Select(transform.CreateAndMergeAsync)));
			return true;
		}

		/// <summary>
		/// Holds the merge delegate so CreateAndMerge can be passed to Select as a method group.
		/// </summary>
		private sealed class SyncItemConverter<TSource, TTarget> where TTarget : class, new() {
			public Action<TSource, TTarget> merge;
			internal TTarget CreateAndMerge(TSource s)
			{
				TTarget o = new TTarget();
				merge(s, o);
				return o;
			}
		}

		private sealed class AsyncItemConverter<TSource, TTarget> where TTarget : class, new() {
			public Func<TSource, TTarget, Task> asyncMerge;
			internal async Task<TTarget> CreateAndMergeAsync(TSource s)
			{
				TTarget o = new TTarget();
				await asyncMerge(s, o);
				return o;
			}
		}
	}
}
