/*
 * Null-tolerant wrappers around LINQ to XML lookups, so parsing code can chain calls on elements
 * that may be missing. Descendant methods search the whole subtree and take the first match in
 * document order. Element methods look only at direct children. The collection methods first find
 * a named child, then take that child's children, filtered by name unless the name is null or
 * whitespace. Converter and constructor delegates run only when an element was found, and anything
 * they throw reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SSRSLoader.Extensions
{
static class XContainerExtensions
{
public static XElement DescendantSafe(this XContainer t, XName name)
{
if (t == null)
{
return null;
}

var list = t.Descendants(name);
var firstOrDefault = list.FirstOrDefault();
return firstOrDefault;
}

/// <summary>
/// An element that exists but has no text returns its Value rather than defaultValue.
/// </summary>
public static string DescendantValueRawSafe(this XContainer t, XName name, string defaultValue = null)
{
if (t == null)
{
return defaultValue;
}

var element = t.DescendantSafe(name);

if (element == null)
{
return defaultValue;
}

var value = element.Value;
return value;
}

public static T DescendantValueSafe<T>(this XContainer t, XName name, Func<string, T> converter, T defaultValue = default)
{
if (t == null)
{
return defaultValue;
}

// The raw lookup is called with no default, so null here always means the element was not found.
var value = t.DescendantValueRawSafe(name);

if (value == null)
{
return defaultValue;
}

var ret = converter(value);
return ret;
}

/// <summary>
/// Passes a null element name so that every child of the collection is converted.
/// </summary>
public static List<T> ElementModelsSafe<T>(this XContainer t, XName collectionName, Func<XElement, T> constructor)
{
if (t == null)
{
return new List<T>();
}

var ret = t.ElementModelsSafe(collectionName, null, constructor);
return ret;
}

public static List<T> ElementModelsSafe<T>(this XContainer t, XName collectionName, XName elementName, Func<XElement, T> constructor)
{
var ret = new List<T>();

if (t == null)
{
return ret;
}

var collectionElement = t.Element(collectionName);

if (collectionElement == null)
{
return ret;
}

// Both a null and a whitespace-only element name select all children.
var elements = elementName == null || elementName.ToString().IsNullOrWhiteSpace() ? collectionElement.Elements() : collectionElement.Elements(elementName);
var parameters = elements.Select(constructor);
// AddRange enumerates the Select at once, so every constructor call runs before the method
// returns.
ret.AddRange(parameters);
return ret;
}

public static XElement ElementSafe(this XContainer t, XName name, XElement defaultValue = null)
{
if (t == null)
{
return defaultValue;
}

var element = t.Element(name);
return element;
}

public static IEnumerable<XElement> ElementsSafe(this XContainer t)
{
if (t == null)
{
return new XElement[0];
}

var elements = t.Elements();
return elements;
}

public static IEnumerable<XElement> ElementsSafe(this XContainer t, XName elementName)
{
if (t == null)
{
return new XElement[0];
}

var elements = t.Elements(elementName);
return elements;
}

public static IEnumerable<XElement> ElementsSafe(this XContainer t, XName collectionName, XName elementName)
{
if (t == null)
{
return new XElement[0];
}

var collection = t.ElementSafe(collectionName);

// When the collection is missing, ElementSafe gives null and the single-name overload turns that
// into an empty array.
return collection.ElementsSafe(elementName);
}

public static string ElementValueRawSafe(this XContainer t, XName name, string defaultValue = null)
{
if (t == null)
{
return null;
}

var element = t.Element(name);

if (element == null)
{
return defaultValue;
}

var value = element.Value;
return value;
}

public static T ElementValueSafe<T>(this XContainer t, XName name, Func<string, T> converter, T defaultValue = default)
{
if (t == null)
{
return defaultValue;
}

var value = t.ElementValueRawSafe(name);

if (value == null)
{
return defaultValue;
}

var ret = converter(value);
return ret;
}

public static List<string> ElementValuesRawSafe(this XContainer t, XName collectionName)
{
if (t == null)
{
return new List<string>();
}

var ret = t.ElementValuesRawSafe(collectionName, null);
return ret;
}

public static List<string> ElementValuesRawSafe(this XContainer t, XName collectionName, XName elementName)
{
var ret = new List<string>();

if (t == null)
{
return ret;
}

var collectionElement = t.Element(collectionName);

if (collectionElement == null)
{
return ret;
}

var elements = elementName == null || elementName.ToString().IsNullOrWhiteSpace() ? collectionElement.Elements() : collectionElement.Elements(elementName);
var values = elements.Select(e => e.Value);
ret.AddRange(values);
return ret;
}

public static List<T> ElementValuesSafe<T>(this XContainer t, XName collectionName, Func<string, T> converter)
{
if (t == null)
{
return new List<T>();
}

var ret = t.ElementValuesSafe(collectionName, null, converter);
return ret;
}

public static List<T> ElementValuesSafe<T>(this XContainer t, XName collectionName, XName elementName, Func<string, T> converter)
{
if (t == null)
{
return new List<T>();
}

// ElementValuesRawSafe returns an empty list, never null, once t is non-null.
var values = t.ElementValuesRawSafe(collectionName, elementName);
var ret = new List<T>();

if (values == null)
{
return ret;
}

// Runs the converter on every collected value before returning, because AddRange enumerates the
// sequence.
var converted = values.Select(e => converter(e));

ret.AddRange(converted);
return ret;
}
}
}
