// Stand-in for the host framework's string, enum and collection extensions (Jalbeno.Framework.Extensions).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    public enum JoinToStringOptions
    {
        None,
        /// <summary>Null texts are kept as empty parts instead of being skipped.</summary>
        AllowNull
    }

    public static class StringExtensions
    {
        /// <summary>Joins both texts with the separator; an empty side drops the separator.</summary>
        public static string Add(this string text, string other, string separator)
        {
            if (string.IsNullOrEmpty(text))
            {
                return other ?? string.Empty;
            }
            return string.IsNullOrEmpty(other) ? text : text + separator + other;
        }

        public static string AddWithSpace(this string text, string other)
        {
            return text.Add(other, " ");
        }

        /// <summary>"text (other)", or text alone when other is empty.</summary>
        public static string AddWithBrackets(this string text, string other)
        {
            return string.IsNullOrEmpty(other) ? text ?? string.Empty : text.Add("(" + other + ")", " ");
        }

        /// <summary>Hours as "h:mm", for example 7.5 gives "7:30".</summary>
        public static string ToHourString(this double hours)
        {
            var minutes = (long)Math.Round(hours * 60);
            return (minutes / 60) + ":" + Math.Abs(minutes % 60).ToString("00");
        }
    }

    public static class EnumerableExtensions
    {
        public static string JoinToString<T>(this IEnumerable<T> items, string separator, Func<T, string> selector, JoinToStringOptions options = JoinToStringOptions.None)
        {
            var texts = items.Select(selector);
            texts = options == JoinToStringOptions.AllowNull ? texts.Select(t => t ?? string.Empty) : texts.Where(t => t != null);
            return string.Join(separator, texts);
        }

        /// <summary>With skipEmpty, null and empty texts are left out.</summary>
        public static string JoinToString<T>(this IEnumerable<T> items, string separator, bool skipEmpty, Func<T, string> selector)
        {
            return string.Join(separator, items.Select(selector).Where(t => !skipEmpty || !string.IsNullOrEmpty(t)));
        }

        public static bool EqualsAny<T>(this T value, IEnumerable<T> candidates)
        {
            return candidates.Contains(value);
        }

        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }
    }

    public static class EnumExtensions
    {
        /// <summary>The value's [Description] text, or its name.</summary>
        public static string ConvertToString(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return description?.Description ?? value.ToString();
        }
    }
}
