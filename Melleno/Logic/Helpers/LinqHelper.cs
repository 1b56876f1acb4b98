/*
 * Null-tolerant projection helpers: apply a selector to a value, or to the first match in a
 * sequence, and return the supplied default when that value is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melleno.Logic.Helpers
{
    public static class LinqHelper
    {
        public static U GetValueOrDefault<T, U>(this T input, Func<T, U> func, U defaultValue = default)
        {
            return input == null ? defaultValue : func(input);
        }

        public static U FirstOrDefault<T, U>(this IEnumerable<T> source, Func<T, bool> predicate, Func<T, U> func, U defaultValue = default)
        {
            return source.FirstOrDefault(predicate).GetValueOrDefault(func, defaultValue);
        }
    }
}
