using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Newtonsoft.Json;
using SelsaRen.Monitor.Shared.Classes;

namespace SelsaRen.Monitor.Shared.DotNet
{
    /// <summary>
    /// Extension methods shared by the monitor parts.
    /// </summary>
    public static class Extensions
    {
        public static MemberInfo GetMemberInfo(Expression expression)
        {
            if (expression is LambdaExpression lambda)
            {
                expression = lambda.Body;
            }

            if (expression is UnaryExpression unary)
            {
                expression = unary.Operand;
            }

            if (expression is MemberExpression member)
            {
                return member.Member;
            }

            throw new ArgumentException("Invalid expression, a member access is expected");
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> value)
        {
            return value == null || !value.Any();
        }

        public static string ToJson<T>(this T value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T FromJson<T>(this string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        public static IEnumerable<T> Foreach<T>(this IEnumerable<T> source, Action<T> func)
        {
            var list = source.ToList();

            foreach (var item in list)
            {
                func(item);
            }

            return list;
        }

        public static bool IsZero(this byte[] array)
        {
            return array == null || array.All(b => b == 0);
        }

        public static bool IsEqual(this byte[] array, byte[] other)
        {
            if (array == null || other == null)
            {
                return array == other;
            }

            return array.SequenceEqual(other);
        }

        public static string Truncate(this string text, int length)
        {
            return text == null || text.Length <= length ? text : text.Substring(0, length);
        }

        public static bool Odd(this int value)
        {
            return value % 2 != 0;
        }

        public static T JsonClone<T>(this T source)
        {
            return source == null ? default(T) : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }

        public static string[] Split(this string text, string separator)
        {
            return text.Split(new[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// The value times 100, rounded: 15.4 gives 1540, so versions compare at two decimals.
        /// </summary>
        public static int ConvertToIntTwoDecimalsPrecision(this double value)
        {
            return (int)Math.Round(value * 100);
        }

        public static DateTimeOffset TruncateMilliseconds(this DateTimeOffset value)
        {
            return value.AddTicks(-(value.Ticks % TimeSpan.TicksPerSecond));
        }

        public static DateTimeOffset MinDateValue(this DateTimeOffset value)
        {
            return new DateTimeOffset(value.Date, value.Offset);
        }

        public static DateTimeOffset MaxDateValue(this DateTimeOffset value)
        {
            return new DateTimeOffset(value.Date, value.Offset).AddDays(1).AddTicks(-1);
        }

        /// <summary>
        /// A byte count in the largest unit that keeps it at 1 or more, e.g. 1536 gives "1.5 KB".
        /// </summary>
        public static string ConvertBytesForDisplay(this object bytes)
        {
            double value;
            if (bytes == null || !double.TryParse(Convert.ToString(bytes, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return Convert.ToString(bytes);
            }
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            int unit = 0;
            while (Math.Abs(value) >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return Math.Round(value, 2).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + units[unit];
        }

        public static DateTimeOffset TruncateDay(this DateTimeOffset value)
        {
            return new DateTimeOffset(value.Date, value.Offset);
        }

        public static int DifferenceInMilliseconds(this DateTimeOffset value, DateTimeOffset other)
        {
            return (int)(value - other).TotalMilliseconds;
        }

        public static string AddSpacesToSentence(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : System.Text.RegularExpressions.Regex.Replace(text, "([a-z](?=[A-Z])|[A-Z](?=[A-Z][a-z]))", "$1 ");
        }

        public static IEnumerable<Tuple<TOuter, TInner>> JoinEx<TOuter, TInner>(this IEnumerable<TOuter> outer, IEnumerable<TInner> inner, Func<TOuter, TInner, bool> match, Action<TOuter, TInner> apply)
        {
            var pairs = outer.SelectMany(o => inner.Where(i => match(o, i)).Select(i => Tuple.Create(o, i))).ToList();
            pairs.ForEach(p => apply(p.Item1, p.Item2));
            return pairs;
        }

        public static List<TOuter> SplitEx<TOuter, TInner>(this IEnumerable<Tuple<TOuter, TInner>> pairs)
        {
            return pairs.Select(p => p.Item1).Distinct().ToList();
        }

        public static double? RoundValue(this double? value, int digits = 2)
        {
            return value.HasValue ? Math.Round(value.Value, digits) : (double?)null;
        }

        public static string EncryptPassword(this string password)
        {
            var encrypted = AesPasswordEncryption.EncryptStringToBytes(password);
            return encrypted == null ? password : Convert.ToBase64String(encrypted);
        }

        public static string DecryptPassword(this string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return password;
            }

            return AesPasswordEncryption.DecryptStringFromBytes(Convert.FromBase64String(password));
        }
    }
}
