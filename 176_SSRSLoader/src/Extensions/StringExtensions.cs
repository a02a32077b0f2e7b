/*
 * Extension-method forms of the string null checks, plus a substring taken between two markers.
 */
using System;

namespace SSRSLoader.Extensions
{
static class StringExtensions
{
public static bool IsNullOrEmpty(this string t)
{
var ret = string.IsNullOrEmpty(t);
return ret;
}

public static bool IsNullOrWhiteSpace(this string t)
{
var ret = string.IsNullOrWhiteSpace(t);
return ret;
}

/// <summary>
/// Returns the text from the first beginning through the end of the first ending. Both are searched
/// ordinally from the start of the string. Example: "a&lt;b&gt;c&lt;/b&gt;d" with "&lt;b&gt;" and
/// "&lt;/b&gt;" gives start 1, end 5 and length 5-1+4=8, which is "&lt;b&gt;c&lt;/b&gt;".
/// </summary>
public static string Substring(this string t, string beginning, string ending)
{
var start = t.IndexOf(beginning, StringComparison.Ordinal);
var end = t.IndexOf(ending, StringComparison.Ordinal);
var ret = t.Substring(start, end - start + ending.Length);
return ret;
}
}
}
