#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json.Linq;
using PropertyAccessors;

namespace JsonBinding
{
    static class JObjectExtensions
    {
        /// <summary>
        ///     Invokes <see cref="PropertyAccessor{VALUE, TARGET}" />'s <c>SET</c> delegate if a property
        ///     matching the prefined <see cref="PropertyAccessor{VALUE, TARGET}.GetParameterName" /> name has been found in
        ///     the <paramref name="o" /> <see cref="JObject" />
        /// </summary>
        /// <returns>
        ///     <b>true</b> if the property was found and the <see cref="PropertyAccessor{VALUE, TARGET}.SetValue" /> <c>SET</c> delegate was invoked,
        ///     otherwise <b>false</b>
        /// </returns>
        [DebuggerHidden]
        public static bool TryReadProperty<TJToken, TValue>(this JObject o, PropertyAccessor<TJToken, TValue> s)
        {
            var token = o[s.GetParameterName()];

            // The indexer returns null only when the property is missing. A JSON null value is
            // still a JValue, so it counts as present.
            if (token is null)
                return false;

            try
            {
                s.SetValue(token.Value<TJToken>()!, token.Value<TValue>()!);
            }
            catch (InvalidCastException)
            {
                // When the token can't be cast straight to TValue, the TJToken value is passed
                // through TValue's TypeConverter instead. Any exception thrown here is not caught
                // and reaches the caller.
                s.SetValue(token.Value<TJToken>()!, (TValue)TypeDescriptor.GetConverter(typeof(TValue)).ConvertFrom(token.Value<TJToken>()!)!);
            }

            return true;
        }

        /// <summary>
        ///     Invokes <see cref="PropertyAccessor{VALUE, TARGET}" />'s <c>SET</c> delegate if a property
        ///     matching the prefined <see cref="PropertyAccessor{VALUE, TARGET}.GetParameterName" /> name has been found in
        ///     the <paramref name="o" /> <see cref="JObject" />
        /// </summary>
        /// <returns>
        ///     <b>true</b> if the property was found and the <see cref="PropertyAccessor{VALUE, TARGET}.SetValue" /> <c>SET</c> delegate was invoked,
        ///     otherwise <b>false</b>
        /// </returns>
        [DebuggerHidden]
        public static bool TryReadArrayProperty<TJToken, TValue>(this JObject o, PropertyAccessor<TJToken[], IList<TValue>> s)
        {
            var token = o[s.GetParameterName()];

            // Same presence rule as in TryReadProperty.
            if (token is null)
                return false;

            try
            {
                s.SetValue(token.Values<TJToken>().ToArray()!, token.Values<TValue>().ToArray()!);
            }
            catch (InvalidCastException)
            {
                // Each element goes through the converter on its own. A single element that fails
                // the direct cast sends the whole list down this path.
                s.SetValue(token.Values<TJToken>().ToArray()!, token.Values<TJToken>().Select(static p => (TValue)TypeDescriptor.GetConverter(typeof(TValue)).ConvertFrom(p!)!).ToArray()!);
            }

            return true;
        }
    }
}
